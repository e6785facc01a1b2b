/*
 * One ValueChanged event with ValueChangedEventArgs, which the model interfaces here extend.
 */
namespace Obtato.Elvevio.Domain.Model {
    public interface INotifyValueChanged {
        event System.EventHandler<ValueChangedEventArgs> ValueChanged;
    }
}
