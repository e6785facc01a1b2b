/*
 * Declares the abstract text box control: position and page flags from ILayoutControl, plus box
 * data, size, eight Line properties, background and font settings. Concrete subclasses provide
 * every value, since all members here are abstract.
 */
using System;

namespace Obtato.Elvevio.Domain.Model {
    [Serializable]
    public abstract class ITextBox : ILayoutControl, ISizeEditable, IWideEditable, INotifyValueChanged,
                              IRoundCornerEditable, IRuledLineEditable, IBackgroundEditable, IFontEditable {
        public abstract BoxData Data { get; set; }
        public abstract bool HideIfGensenEmpty { get; set; }
        /// <summary>
        /// Size is declared here, not on ILayoutControl, which holds only position and page flags.
        /// </summary>
        public abstract double Height { get; set; }
        public abstract double Width { get; set; }

        //罫線
        public abstract Line LeftTopArcLine { get; set; }
        public abstract Line RightTopArcLine { get; set; }
        public abstract Line LeftBottomArcLine { get; set; }
        public abstract Line RightBottomArcLine { get; set; }
        public abstract Line TopLine { get; set; }
        public abstract Line BottomLine { get; set; }
        public abstract Line LeftLine { get; set; }
        public abstract Line RightLine { get; set; }

        //塗り潰し
        public abstract ColorInfo Background { get; set; }
        public abstract bool UseBackgroundTheme { get; set; }

        //フォント
        public abstract string FontName { get; set; }
        public abstract double FontSize { get; set; }
        public abstract bool IsBold { get; set; }
        public abstract bool IsItalic { get; set; }
        public abstract bool IsUnderline { get; set; }
        public abstract ColorInfo Color { get; set; }
        public abstract bool UseFontTheme { get; set; }
        /// <summary>
        /// Both alignments are skipped by XmlSerializer, so they are not written with the rest of
        /// the text box.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public abstract VerticalAlignment VerticalAlignment { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public abstract HorizontalAlignment HorizontalAlignment { get; set; }
    }
}
