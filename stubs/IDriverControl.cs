// Stand-in for the screen editor's driver SDK, which is not to be had: the type that NewGUI hands to the editor.
namespace BradeVel.BaseClasses.EditDriver
{
	public interface IDriverControl
	{
	}
}
