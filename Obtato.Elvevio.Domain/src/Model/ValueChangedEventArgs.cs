/*
 * Carries the changed property's name for ValueChanged, read back through the inherited
 * PropertyName.
 */
using System.ComponentModel;

namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// エンティティ内で値が変更された時にイベントに渡されるデータを提供するクラス
    /// </summary>
    public class ValueChangedEventArgs : PropertyChangedEventArgs
    {
        public ValueChangedEventArgs(string propertyName) : base(propertyName)
        {

        }
    }
}
