using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>フォームに配置されるテキストボックスやページラベルを表します。</summary>
    [Serializable]
    public abstract partial class IFormTextBox : INotifyPropertyChanged, INotifyValueChanged
    {
        /// <summary>データを取得/設定します。</summary>
        public abstract override BoxData Data {get; set;}

        /// <summary>[元洋]ラベルが空ならボックスを非表示にするか取得/設定します。</summary>
        public abstract override bool HideIfGensenEmpty {get; set;}

        /// <summary>X座標(ミリメートル)を取得/設定します。</summary>
        public abstract override double X {get; set;}

        /// <summary>Y座標(ミリメートル)を取得/設定します。</summary>
        public abstract override double Y {get; set;}

        /// <summary>表示順序を取得/設定します。</summary>
        public abstract override int Z {get; set;}

        /// <summary>控えに出力するか取得/設定します。</summary>
        public abstract override bool IsSupplyForm {get; set;}

        /// <summary>最終ページだけに表示するか取得/設定します。</summary>
        public abstract override bool ShowOnlyLastPage {get; set;}

        /// <summary>最初のページだけに表示するか取得/設定します。</summary>
        public abstract override bool ShowOnlyFirstPage {get; set;}

        /// <summary>高さを取得/設定します。</summary>
        public abstract override double Height {get; set;}

        /// <summary>幅を取得/設定します。</summary>
        public abstract override double Width {get; set;}

        /// <summary>左上の曲線を表す線を取得/設定します。</summary>
        public abstract override Line LeftTopArcLine {get;set;}

        /// <summary>右上の曲線を表す線を取得/設定します。</summary>
        public abstract override Line RightTopArcLine {get;set;}

        /// <summary>左下の曲線を表す線を取得/設定します。</summary>
        public abstract override Line LeftBottomArcLine {get;set;}

        /// <summary>右下の曲線を表す線を取得/設定します。</summary>
        public abstract override Line RightBottomArcLine {get;set;}
    
        /// <summary>上側の線を取得/設定します。</summary>
        public abstract override Line TopLine {get;set;}

        /// <summary>下側の線を取得/設定します。</summary>
        public abstract override Line BottomLine {get;set;}

        /// <summary>左側の線を取得/設定します。</summary>
        public abstract override Line LeftLine {get;set;}

        /// <summary>右側の線を取得/設定します。</summary>
        public abstract override Line RightLine {get;set;}

        /// <summary>背景色を取得/設定します。</summary>
        public abstract override ColorInfo Background {get;set;}
    
        /// <summary>デザインテーマの背景色を使用するか取得/設定します。</summary>
        public abstract override bool UseBackgroundTheme {get;set;}
        
        /// <summary>フォント名を取得/設定します。</summary>
        public abstract override string FontName {get; set;}

        /// <summary>フォントサイズを取得/設定します。</summary>
        public abstract override double FontSize {get;set;}

        /// <summary>太字を取得/設定します。</summary>
        public abstract override bool IsBold {get;set;}

        /// <summary>斜体を取得/設定します。</summary>
        public abstract override bool IsItalic {get;set;}

        /// <summary>下線を取得/設定します。</summary>
        public abstract override bool IsUnderline {get;set;}
    
        /// <summary>文字の色を取得/設定します。</summary>
        public abstract override ColorInfo Color {get;set;}
    
        /// <summary>デザインテーマのフォント色を使用するか取得/設定します。</summary>
        public abstract override bool UseFontTheme {get;set;}
        
        /// <summary>列挙体 "Obtato.Elvevio.Domain.Model.VerticalAlignment" の値による縦に関する文字列の配置方法を取得/設定します。</summary>
        [XmlIgnore]
        public abstract override VerticalAlignment VerticalAlignment {get;set;}

        /// <summary>列挙体 "Obtato.Elvevio.Domain.Model.HorizontalAlignment" の値による横に関する文字列の配置方法を取得/設定します。</summary>
        [XmlIgnore]
        public abstract override HorizontalAlignment HorizontalAlignment {get;set;}

        /// <summary>プロパティが変更された時に発生します。</summary>
        public abstract override event PropertyChangedEventHandler  PropertyChanged;
    
        /// <summary>プロパティの値が変更された時に発生します。</summary>
        public abstract override event EventHandler<ValueChangedEventArgs> ValueChanged;
    }
    
}
