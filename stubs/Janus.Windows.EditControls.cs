// Stand-in for Janus.Windows.EditControls.UIButton, a button of the Janus controls suite, which
// no registry serves: a plain push button.
namespace Janus.Windows.EditControls
{
	public class UIButton : System.Windows.Forms.Button
	{
	}
}
