/*
 * Supplies command-line arguments through an interface that callers can substitute.
 */
namespace Obtato.Elvevio.Presentation
{
    public interface IEnvironmentManager
    {
        string[] GetCommandLineArgs();
    }
}
