// Stand-in for the XEditor GUI combo-box control: the skill effect viewer tool only declares a field of it.
namespace XEditor
{
	public class GUIExComboBox
	{
	}
}
