using System;
using System.Windows.Forms;

public class fError : Form
{
    public fError(Exception exception)
    {
    }
}
