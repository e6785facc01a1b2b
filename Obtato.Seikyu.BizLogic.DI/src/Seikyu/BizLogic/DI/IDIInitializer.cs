/*
 * Declares the single Initialize call that DIInitializer makes on each type it loads.
 */
namespace Obtato.Seikyu.BizLogic.DI
{
    public interface IDIInitializer
    {
        void Initialize();
    }
}
