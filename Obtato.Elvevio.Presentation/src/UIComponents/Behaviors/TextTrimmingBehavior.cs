/*
 * Provides two attached properties for TextBlock. TrimType copies a TextTrimming value onto the
 * block. Text rebuilds the block's content as a single Run: on each change the inlines are
 * cleared, the block's font and trimming are reset, and a non-empty string is added as a Run with
 * its own font list. The Run's fonts therefore apply to the text, while the block keeps its own
 * separate font. Each Text change re-applies the stored TrimType, whose default is
 * CharacterEllipsis.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Obtato.Elvevio.Presentation.UIComponents.Behaviors
{
    /// <summary>
    /// 文字列短縮化Behavior
    /// </summary>
    public class TextTrimmingBehavior
    {
        /// <summary>
        /// 文字列短縮化Propertyの設定
        /// </summary>
        public static readonly DependencyProperty TrimTypeProperty =
            DependencyProperty.RegisterAttached
                ("TrimType"
                , typeof(TextTrimming)
                , typeof(TextTrimmingBehavior)
                , new UIPropertyMetadata(TextTrimming.CharacterEllipsis, OnTrimTypeChanged)
            );

        /// <summary>
        /// 文字列短縮化変更イベント
        /// </summary>
        /// <param name="depObj">該当部品</param>
        /// <param name="e">イベント</param>
        private static void OnTrimTypeChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            // Non-TextBlock targets and values of other types are ignored.
            TextBlock tb = depObj as TextBlock;
            if (tb == null || !(e.NewValue is TextTrimming)) return;

            // The value is copied straight to TextBlock.TextTrimming. The attached value also
            // stays stored, so OnTextChanged can read it later.
            TextTrimming type = (TextTrimming)e.NewValue;
            tb.TextTrimming = type;
        }

        /// <summary>
        /// 文字列短縮化Propertyの取得
        /// </summary>
        /// <param name="textBlock">該当テキストブロック</param>
        /// <returns>文字列短縮化</returns>
        public static TextTrimming GetTrimType(TextBlock textBlock)
        {
            // Returns the stored attached value, or CharacterEllipsis when none was set.
            // OnTextChanged applies this value on every text change.
            return (TextTrimming)textBlock.GetValue(TrimTypeProperty);
        }

        /// <summary>
        /// 文字列短縮化Propertyの設定
        /// </summary>
        /// <param name="textBlock">該当テキストブロック</param>
        /// <param name="value">文字列短縮化</param>
        public static void SetTrimType(TextBlock textBlock, TextTrimming value)
        {
            textBlock.SetValue(TrimTypeProperty, value);
        }

        /// <summary>
        /// テキストプロパティ
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.RegisterAttached("Text", typeof(string), typeof(TextTrimmingBehavior)
                , new UIPropertyMetadata(null, OnTextChanged)
                );

        /// <summary>
        /// テキスト変更時イベント
        /// </summary>
        /// <param name="depObj">該当コントロール</param>
        /// <param name="e">イベントソース</param>
        private static void OnTextChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            // A null value fails the is-string test and returns early, so the previous content
            // stays. An empty string passes the test and clears the content.
            TextBlock tb = depObj as TextBlock;
            if (tb == null || !(e.NewValue is string))
                return;

            // Every later step rebuilds the content from this string alone, so content added to
            // the block by other code is dropped.
            string text = (string)e.NewValue;

            // 表名表示初期化
            tb.Inlines.Clear();
            // 英字も合わせ日本語もここで登録しておけば良さそう
            tb.FontFamily = new FontFamily("Times New Roman");
            // トリムの設定
            tb.TextTrimming = GetTrimType(tb);

            // An empty string leaves the block with no inlines after the clear above.
            if (!string.IsNullOrEmpty(text))
            {
                // The Run gets its own comma-separated fallback font list, which overrides the
                // block's font for this text.
                Run run = new Run(text);
                run.FontFamily = new FontFamily("Meiryo, MS Gothic");

                tb.Inlines.Add(run);
            }
        }

        /// <summary>
        /// テキストプロパティの取得
        /// </summary>
        /// <param name="textBlock">該当テキストブロック</param>
        /// <returns>表示文字列</returns>
        public static string GetText(TextBlock textBlock)
        {
            return (string)textBlock.GetValue(TextProperty);
        }

        /// <summary>
        /// テキストプロパティの設定
        /// </summary>
        /// <param name="textBlock">該当テキストブロック</param>
        /// <param name="value">表示文字列</param>
        public static void SetText(TextBlock textBlock, string value)
        {
            textBlock.SetValue(TextProperty, value);
        }

    }
}
