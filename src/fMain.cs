using System.Windows.Forms;

public class fMain : Form
{
}
