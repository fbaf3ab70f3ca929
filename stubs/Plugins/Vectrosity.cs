// Stands in for the Vectrosity line-drawing plug-in: only its namespace, which MainMenuGUI imports
// and nothing uses; one placeholder type keeps the namespace in the assembly.
namespace Vectrosity
{
	public static class VectrosityPlaceholder { }
}
