using System;

namespace Obtato.Elvevio.Presentation
{
    /// <summary>
    /// Error raised by the presentation layer.
    /// </summary>
    [Serializable]
    public class PresentationException : Exception
    {
        public PresentationException(string message)
            : base(message)
        {
        }
    }
}
