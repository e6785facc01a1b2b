/*
 * A single setup step for windows, called with no arguments.
 */
namespace Obtato.Elvevio.Presentation
{
    public interface IWindowSetupManager
    {
        void Setup();
    }
}
