/*
 * When launched as a standalone program, it only shows a message that the tools run inside
 * AutoCAD.
 */
namespace VelreNo
{
	public class VelreNo
	{
		private static void Main()
		{
			System.Windows.Forms.MessageBox.Show("CALTANOR Tools does not run externally,"
				+ " only inside of AutoCAD.\n(Uninstall from the Control Panel)");
		}	// EOM
	}	// EOC
}	// EON
