using System;

namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// Marker type for text boxes on forms; adds nothing to ITextBox.
    /// </summary>
    public abstract partial class IFormTextBox : ITextBox, INotifyValueChanged
    {
    }
}
