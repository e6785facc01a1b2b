using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Obtato.Elvevio.Presentation.UIComponents.Temp;
using Obtato.Elvevio.Presentation.UIComponents.Temp.RichBorder;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.DataEditor;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;
using Arguments = Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;

namespace Obtato.Elvevio.Presentation.Views.FormEdit.UIComponents.ValueConverters.PrintViewer
{
    /// <summary>
    /// Builds the print-preview controls for form layout elements and formats their text by
    /// LayoutControlType. All members are static, so the class holds no per-preview state apart
    /// from shared converter instances.
    /// </summary>
    public class ViewModelToControlHelper
    {
        /// <summary>転写伝票の別見出し</summary>
        private const string ExcludedDetailedString = "請求時に合算";

        // ------------------------------------------------------------------------------------------------------

        /// <summary>対象明細項目が転写伝票であるか</summary>
        /// <returns>対象明細が転写伝票であるならTure</returns>
        public static bool IsSupplyForm(LayoutControlViewModel control)
        {
            // A null control is treated as not a transfer slip.
            if (control == null) return false;
            return control.IsSupplyForm;
        }

        /// <summary>見積書の源泉徴収／消費税／備考を記入</summary>
        public static bool IsVisibleGensenZeigakuTypeStyle(FormItemViewModel item)
        {
            return true;
        }

        /// <summary>先頭or最終ページのみ箇所</summary>
        /// <returns>現在のページで表示する場合True</returns>
        public static bool IsVisiblePageOnlyStyle(FormItemViewModel item)
        {
            // Items without either flag are always shown, and no page lookup is made.
            if (!item.IsFirstPageOnly && !item.IsLastPageOnly) return true;

            // 現在のページ取得
            PageViewModel currentPage;
            if (IsInTableCell(item))
            {
                // A cell item's page is found through the table that holds it, because the cell
                // itself is not a page child.
                currentPage = ((TableContentViewModel)item.Parent).Table.Parent as PageViewModel;
            }
            else
            {
                currentPage = item.Parent as PageViewModel;
            }

            // PageIndex is zero-based. With 3 pages, only index 0 counts as first and only index 2
            // counts as last.
            if (item.IsFirstPageOnly) return currentPage.PageIndex == 0;
            if (item.IsLastPageOnly) return currentPage.PageIndex == item.ParentContent.PageCount - 1;

            // 初期ブロック以下通常はここにはこない。
            return true;
        }

        /// <summary>BoxBorderクラスが存在し、かつ左線と右線と上線と下線のうち少なくと１つがNot Line、opacity=0以外であるか</summary>
        /// <returns>BoxBorderが存在し、本当に描く必要ある場合のみTrue</returns>
        public static bool IsUseBorder(IBoxBorder boxBorder)
        {
            // A null interface or a null BoxBorder means no border.
            if (boxBorder == null || boxBorder.BoxBorder == null) return false;

            // A line counts as drawn only if it exists, is not NotLine and its brush opacity is
            // not zero. A fully transparent line is treated as absent.
            Func<LineArgsViewModel, bool> chkLineType = l =>
            {
                if (l == null) return false;
                if (l.LineType == Domain.Model.LineType.None) return false;
                if (l.LineBrush.Opacity == 0) return false;
                return true;
            };

            // 左線・縦線
            if (chkLineType(boxBorder.BoxBorder.LeftLineArgs)) return true;

            // 右線
            if (chkLineType(boxBorder.BoxBorder.RightLineArgs)) return true;

            // 上線
            if (chkLineType(boxBorder.BoxBorder.TopLineArgs)) return true;

            // 下線
            if (chkLineType(boxBorder.BoxBorder.ButtomLineArgs)) return true;

            // 左上角
            if (chkLineType(boxBorder.BoxBorder.TopLeftCornerLineArgs)) return true;

            // 右上角
            if (chkLineType(boxBorder.BoxBorder.TopRightCornerLineArgs)) return true;

            // 右下角
            if (chkLineType(boxBorder.BoxBorder.ButtomRightCornerLineArgs)) return true;

            // 左下角
            if (chkLineType(boxBorder.BoxBorder.ButtomLeftCornerLineArgs)) return true;

            // 左右線
            if (chkLineType(boxBorder.BoxBorder.VerticalLineArgs)) return true;

            // All nine line slots are invisible or missing, so no border is needed.
            return false;
        }

        /// <summary>現在の対象要素が「左寄せパネル」に属しているか</summary>
        /// <param name="viewModel">対象要素</param>
        /// <returns>現在の対象要素が「左寄せパネル」に属しているならTrue</returns>
        public static bool IsInLeftAlignPanel(FormChildViewModel viewModel)
        {
            if (viewModel == null) return false;

            // Only the direct parent is checked, so a panel further up the tree does not count.
            return viewModel.Parent is LeftAlignPanelViewModel;
        }

        /// <summary>現在の対象要素が表組セル要素に属しているか</summary>
        /// <param name="viewModel">対象要素</param>
        /// <returns>現在の対象要素が表組セル要素に属しているならTrue</returns>
        public static bool IsInTableCell(FormChildViewModel viewModel)
        {
            if (viewModel == null) return false;

            // Only a direct parent cell counts. An item nested deeper inside a cell returns false.
            return viewModel.Parent is TableCellViewModel;
        }

        /// <summary>現在の対象要素がラベル要素かどうか</summary>
        /// <param name="viewModel">対象要素</param>
        /// <returns>現在の対象要素がラベル要素ならTrue</returns>
        public static bool IsLabel(LayoutControlViewModel viewModel)
        {
            if (viewModel == null) return false;

            // A null view model is not a label. Otherwise the type check is delegated to
            // LayoutControlTypeHelper.
            return LayoutControlTypeHelper.IsLabel(viewModel.LayoutControlType);
        }

        /// <summary>引数に入力されたデータコンテキストから表示する値を取得</summary>
        /// <param name="dataContext">表示要素</param>
        /// <returns>表示する値 型は引数に入力されたデータコンテキストによって異なる</returns>
        /// <remarks>
        /// 条件式の分岐が多いのは、値に型の宣言がないかつ各要素によっては同じプロパティでも
        /// データコンテキストによって取得できる型が異なるためです。
        /// Sortnullableの取得要素と、StringFormatの取得要素は一致していないのであくまでサンプルを参考に記述しています。
        /// </remarks>
        public static object GetValue(object dataContext)
        {
            var layout = dataContext as LayoutControlViewModel;
            // Non-layout contexts have no value.
            if (layout == null) return null;

            // 表組セルの行データを取得
            Func<FormItemRowDataViewModel> getRowData = () =>
                ((layout.Parent as TableCellViewModel).Row as TableItemRowViewModel).Data as FormItemRowDataViewModel;

            // レイアウトにより依存プロパティの呼び出しが変わるのでここで分岐
            switch (layout.LayoutControlType)
            {
                // 品番
                case Arguments.LayoutControlType.ProductCode:
                    return getRowData().ProductCode;

                // 品名
                case Arguments.LayoutControlType.ProductName:
                    return getRowData().ProductName;

                // 単位（※InkosekiTableCell内）
                case Arguments.LayoutControlType.Unit:
                    return getRowData().Unit;

                // 備考
                case Arguments.LayoutControlType.Note:
                    return getRowData().Note;

                // 明細番号
                case Arguments.LayoutControlType.DetailFormNo:
                    // Form number and date exist only on FormDetailedItemRowDataViewModel. Other
                    // row data types make this dereference throw.
                    return (getRowData() as FormDetailedItemRowDataViewModel).FormNo;

                // 明細入数
                case Arguments.LayoutControlType.Each:
                    return getRowData().Each;

                // 明細数量
                case Arguments.LayoutControlType.Quantity:
                    return getRowData().Quantity;

                // 明細単価
                case Arguments.LayoutControlType.Price:
                    return getRowData().Price;

                // 明細日付
                case Arguments.LayoutControlType.DetailFormDate:
                    // Like the form number above, this requires detailed row data.
                    return (getRowData() as FormDetailedItemRowDataViewModel).FormDate;

                // 明細売上金額
                case Arguments.LayoutControlType.DetailSaleMoney:
                    return getRowData().DetailSaleMoney;

                // 明細入金金額
                case Arguments.LayoutControlType.DetailPaidMoney:
                    return getRowData().DetailPaidMoney;

                // 明細課税区分
                case Arguments.LayoutControlType.DetailTaxClass:
                    return getRowData().DetailTaxClass;

                // 明細課税区分記号
                case Arguments.LayoutControlType.DetailTaxClassSimbol:
                    return getRowData().DetailTaxClassSimbol;

                // 明細入り数
                case Arguments.LayoutControlType.DetailNumberOfCase:
                    return getRowData().DetailNumberOfCase;

                // 明細総数（ケース）
                case Arguments.LayoutControlType.DetailCase:
                    return getRowData().DetailCase;

                // 品番型番
                case Arguments.LayoutControlType.DetailModelNumber:
                    return getRowData().DetailModelNumber;

                // 色・カラー
                case Arguments.LayoutControlType.DetailColor:
                    return getRowData().DetailColor;

                // サイズ
                case Arguments.LayoutControlType.DetailSize:
                    return getRowData().DetailSize;

                // 科目
                case Arguments.LayoutControlType.DetailSubject:
                    return getRowData().DetailSubject;

                // 見積用 明細税抜金額
                case Arguments.LayoutControlType.DetailTotalWithoutTax:
                    return getRowData().DetailTotalWithoutTax;

                // 見積用 明細消費税額
                case Arguments.LayoutControlType.DetailConsumptionTax:
                    return getRowData().DetailConsumptionTax;

                // 見積用 明細見積金額
                case Arguments.LayoutControlType.DetailQuotePrice:
                    return getRowData().DetailQuotePrice;

                // ClmA 明細特カテゴリ
                case Arguments.LayoutControlType.DetailCategoryOnlyReturnedOrDiscount:
                    return getRowData().DetailCategoryOnlyReturnedOrDiscount;

                // ラベル
                // 左寄せパネル
                case Arguments.LayoutControlType.Label:
                case Arguments.LayoutControlType.LeftAlignedPanel:
                    // Labels and left-aligned panels must implement IData, or this dereference
                    // throws.
                    return (dataContext as IData).DisplayString;

                // 新システム帳票データの場合フォームのデータ
                default:
                    // 文字列への型変換インターフェース
                    var ifaceString = dataContext as IStringFormat;
                    // Numへの型変換インターフェース
                    var ifaceNum = dataContext as INumFormat;
                    // 日付への型変換インターフェース
                    var ifaceDate = dataContext as IDateFormat;

                    // If a context implements more than one format interface, the string format
                    // takes precedence, then number, then date.
                    if (ifaceString != null) return ifaceString.Data.Value;
                    if (ifaceNum != null) return ifaceNum.Data.Value;
                    if (ifaceDate != null) return ifaceDate.Data.Value;
                    break;
            }
            // Reached for non-cell types with no format interface.
            return null;
        }

        // Border
        /// <summary>Borderを生成する</summary>
        /// <param name="dataContext">バインディングに渡すデータコンテキスト</param>
        /// <returns>生成されたBorderインスタンス</returns>
        public static Border CreateOuterBorder(object dataContext)
        {
            // スタイル
            var style = new Style(typeof(Border));

            // Borderインスタンス
            var border = new Border();

            // DataContext設定
            border.DataContext = dataContext;

            // 入力欄以外の枠線のスタイルを追加
            AddVisibleFormatStyle(style, border.DataContext);
            border.Style = style;

            return border;
        }
        /// <summary>任意RichBorderを生成する</summary>
        /// <param name="dataContext">バインディングに設定するデータコンテキスト</param>        
        /// <returns>生成された任意RichBorderインスタンス</returns>
        public static RichBorder CreateRichBorder(object dataContext)
        {
            // スタイル
            var style = new Style(typeof(RichBorder));

            // 任意RichBorderインスタンス生成
            var richBorder = new RichBorder();

            // DataContext設定
            richBorder.DataContext = dataContext;

            // The preview is display only, so these controls never take keyboard focus.
            richBorder.Focusable = false;
            richBorder.IsTabStop = false;

            // Widthが任意RichBorder自身の大きさより大きかった場合、ContentをWidthがなくなるまで引き伸ばす
            richBorder.ContentFitting = AdjustMode.Maximum;

            // 縦縞対応
            richBorder.Background = Brushes.Transparent;
            
            // 現在の対象要素がレイアウトを取る要素である場合のみバインド
            if (dataContext is ILayout layout)
            {
                // Only ILayout contexts get an explicit size. Others keep the control's default
                // sizing.
                richBorder.Height = layout.Height;
                richBorder.Width = layout.Width;
            }

            // BoxBorderの線属性の値をそれぞれ取得、Styleの線属性プロパティに記述
            IBoxBorder ifaceBoxBorder = dataContext as IBoxBorder;
            if (ifaceBoxBorder != null)
            {
                var border = ifaceBoxBorder.BoxBorder;
                // Unlike IsUseBorder, this step dereferences all eight line args without null
                // checks, so each must be set. The vertical line args are not copied to the
                // control.
                richBorder.LeftLineBrush = border.LeftLineArgs.LineBrush;
                richBorder.TopLineBrush = border.TopLineArgs.LineBrush;
                richBorder.RightLineBrush = border.RightLineArgs.LineBrush;
                richBorder.BottomLineBrush = border.ButtomLineArgs.LineBrush;
                richBorder.TopLeftCornerBrush = border.TopLeftCornerLineArgs.LineBrush;
                richBorder.TopRightCornerBrush = border.TopRightCornerLineArgs.LineBrush;
                richBorder.BottomRightCornerBrush = border.ButtomRightCornerLineArgs.LineBrush;
                richBorder.BottomLeftCornerBrush = border.ButtomLeftCornerLineArgs.LineBrush;

                richBorder.LeftLineStyle = border.LeftLineArgs.LineType;
                richBorder.TopLineStyle = border.TopLineArgs.LineType;
                richBorder.RightLineStyle = border.RightLineArgs.LineType;
                richBorder.BottomLineStyle = border.ButtomLineArgs.LineType;
                richBorder.TopLeftCornerStyle = border.TopLeftCornerLineArgs.LineType;
                richBorder.TopRightCornerStyle = border.TopRightCornerLineArgs.LineType;
                richBorder.BottomRightCornerStyle = border.ButtomRightCornerLineArgs.LineType;
                richBorder.BottomLeftCornerStyle = border.ButtomLeftCornerLineArgs.LineType;
            }

            return richBorder;
        }

        // Text
        /// <summary>テキストを生成する</summary>
        /// <param name="dataContext">バインディングに設定するデータコンテキスト</param>        
        /// <returns>生成されたテキストインスタンス</returns>
        public static AdjustText CreateAdjustText(object dataContext)
        {
            // スタイル
            var style = new Style();

            // テキストブロック
            var adjustText = new AdjustText();

            // DataContext設定
            adjustText.DataContext = dataContext;

            // テキストブロック内マージン設定(左右5px)
            adjustText.IsTabStop = false;
            adjustText.Focusable = false;
            // Shared static Thickness of 5 on the left and right and 0 on the top and bottom.
            adjustText.TextMargin = _adjustTextMargin;
            
            // レイアウトを取るコントロール型のテキストブロック属性にViewModelの属性をバインドする
            if (dataContext is ILayout ifaceLayout && IsInTableCell(dataContext as FormChildViewModel) == false)
            {
                adjustText.Height = ifaceLayout.Height;
                adjustText.Width = ifaceLayout.Width;
            }
            if (IsInLeftAlignPanel(dataContext as FormChildViewModel))
            {
                // NaN is WPF's automatic size, so text in a left-aligned panel grows to its
                // content height.
                adjustText.Height = double.NaN;
            }
            // This runs after the size and left-align steps above, so in a table cell the section
            // height always wins.
            if (IsInTableCell(dataContext as FormChildViewModel))
            {
                var tableCell = (dataContext as FormChildViewModel).Parent as TableCellViewModel;
                // Each row is split evenly into its sections. For example, a row height of 60 with
                // 3 sections gives each text 20.
                var rowHeight = tableCell.Row.TableRowLayout.RowHeight / tableCell.Row.TableRowLayout.SectionCount;
                adjustText.Height = rowHeight;
            }

            // 背景色属性にViewModelの属性をバインドする
            if (dataContext is IBackground ifaceBackground)
            {
                adjustText.DrawingBackground = ifaceBackground.Background;
            }

            // 文字関係の属性にViewModelの属性をバインドする
            if (dataContext is ITextStyle ifaceTextStyle)
            {
                adjustText.FontSize = ifaceTextStyle.FontSize;
                adjustText.FontFamily = ifaceTextStyle.FontFamily;
                style.Setters.Add(new Setter(TextBlock.ForegroundProperty, ifaceTextStyle.Foreground));

                // ボールド、イタリック、アンダーラインの入力有無
                adjustText.FontWeight = ifaceTextStyle.IsBold == true ? FontWeights.Bold : FontWeights.Normal;
                adjustText.FontStyle = ifaceTextStyle.IsItalic == true ? FontStyles.Italic : FontStyles.Normal;
                adjustText.IsUnderLine = ifaceTextStyle.IsUnderline;

                // テキスト位置属性
                adjustText.TextVerticalAlignment = ifaceTextStyle.VerticalAlignment;
                adjustText.TextHorizontalAlignment = ifaceTextStyle.HorizontalAlignment;
            }

            // テキスト項目の特性に合わせたデータバインディングを実行
            SetDisplayText(adjustText);

            // 入力欄以外の枠線のスタイルを追加
            if(IsInTableCell(dataContext as FormChildViewModel))
            {
                AddVisibleFormatStyle(style, adjustText.DataContext);
                if (!IsVisibleGensenZeigakuTypeStyle(dataContext as FormItemViewModel)
                    || !IsVisiblePageOnlyStyle(dataContext as FormItemViewModel))
                    adjustText.Text = string.Empty;
            }
            adjustText.Style = style;
            return adjustText;
        }

        // -------------------------------------------------------------------------------------------------------------
        // 特定の値コンバーターインスタンス

        // Static Fields
        // --------------------------------------------------
        /// <summary>消費税の計上行列を考慮した数値の表示変換用コンバーターインスタンス</summary>
        private static readonly NumFormatWithTaxCountingToDisplayTextConverter _numFormatWithTaxCountinToDisplayTextConverter =
            new NumFormatWithTaxCountingToDisplayTextConverter();

        /// <summary>数値をUIで表示する際の変換に用いる値コンバーター</summary>
        private static readonly NumFormatToDisplayTextConverter _numFormatToDisplayTextConverter =
            new NumFormatToDisplayTextConverter();

        /// <summary>文要素要素の左右に設けるテキストブロックのマージン</summary>
        private static readonly Thickness _adjustTextMargin = new Thickness(5.0, 0, 5.0, 0);

        // ------------------------------------------------------------------------------------------------------
        // テキスト要素のデータ表示型変換子
        
        /// <summary>
        /// DisplayStringにバインドされたStringをUIに表示するための値コンバーター
        /// </summary>
        private static readonly DisplayStringToDisplayTextConverter _displayStringToDisplayTextConverter =
            new DisplayStringToDisplayTextConverter();

        /// <summary>表示欄の要素毎に適切な文字列として表示する値をセットする
        /// 枠線以外のフォーマットを行うのはこのメソッドのみ。</summary>
        /// <param name="adjustText">帳票に記載する文字列を保持する項目</param>
        private static void SetDisplayText(AdjustText adjustText)
        {
            // Lcは帳票項目型ViewModelであるか
            var labelIface = adjustText.DataContext as LayoutControlViewModel;
            // Contexts that are not layout controls get no text.
            if (labelIface == null) return;

            switch (labelIface.LayoutControlType)
            {
                // Textblockで文自由入力のパターン
                case Arguments.LayoutControlType.StringTextBox:
                // 品番
                case Arguments.LayoutControlType.ProductCode:
                // 品名
                case Arguments.LayoutControlType.ProductName:
                // 単位（※InkosekiTableCell内）
                case Arguments.LayoutControlType.Unit:
                // 備考
                case Arguments.LayoutControlType.Note:
                // 摘要
                case Arguments.LayoutControlType.Abstract:
                // 社名
                case Arguments.LayoutControlType.BusinessName:
                // 自社郵便番号
                case Arguments.LayoutControlType.OwnZip:
                // 自社住所１
                case Arguments.LayoutControlType.OwnAddress1:
                // 自社住所２
                case Arguments.LayoutControlType.OwnAddress2:
                // 自社TEL
                case Arguments.LayoutControlType.OwnTel:
                // 自社FAX
                case Arguments.LayoutControlType.OwnFax:
                // 自社担当者
                case Arguments.LayoutControlType.SalesPerson:
                // 得意先コード
                case Arguments.LayoutControlType.CustomerCode:
                // 得意先会社名
                case Arguments.LayoutControlType.CustomerName:
                // 得意先郵便番号
                case Arguments.LayoutControlType.CustomerZip:
                // 得意先住所１
                case Arguments.LayoutControlType.CustomerAddress1:
                // 得意先住所２
                case Arguments.LayoutControlType.CustomerAddress2:
                // 得意先TEL
                case Arguments.LayoutControlType.CustomerTel:
                // 得意先FAX
                case Arguments.LayoutControlType.CustomerFax:
                // 得意先役職
                case Arguments.LayoutControlType.CustomerPosition:
                // 得意先部署
                case Arguments.LayoutControlType.CustomerDepartment:
                // 得意先担当者名
                case Arguments.LayoutControlType.CustomerContactPerson:
                // 得意先敬称
                case Arguments.LayoutControlType.CustomerTitle:
                //件名
                case Arguments.LayoutControlType.QuoteSubject:
                //納期
                case Arguments.LayoutControlType.QuoteDeliveryDueDate:
                //取引先
                case Arguments.LayoutControlType.QuoteDealProcess:
                //納品場所
                case Arguments.LayoutControlType.QuoteDeliveryPlace:
                //見積有効期限
                case Arguments.LayoutControlType.QuoteExpirationDate:
                //表題
                case Arguments.LayoutControlType.Title:
                //DM
                case Arguments.LayoutControlType.DeliveryDestination:
                // 伝票分類
                case Arguments.LayoutControlType.CategoryCode:
                // 伝票区分
                case Arguments.LayoutControlType.FormDivision:
                // 自社法人番号
                case Arguments.LayoutControlType.OwnCompayCode:
                // 自社メールアドレス
                case Arguments.LayoutControlType.OwnMailAddress:
                // 自社ホームページ
                case Arguments.LayoutControlType.OwnHomepage:
                // 得意先法人番号
                case Arguments.LayoutControlType.CustomerCorporateCode:
                // 請求先コード
                case Arguments.LayoutControlType.BillingCustomerCode:
                // 請求先名
                case Arguments.LayoutControlType.BillingCustomerName:
                // 得意先郵便番号１
                case Arguments.LayoutControlType.CustomerZip1:
                // 得意先郵便番号２
                case Arguments.LayoutControlType.CustomerZip2:
                // 得意先郵便番号３
                case Arguments.LayoutControlType.CustomerZip3:
                // 得意先郵便番号４
                case Arguments.LayoutControlType.CustomerZip4:
                // 得意先郵便番号５
                case Arguments.LayoutControlType.CustomerZip5:
                // 得意先郵便番号６
                case Arguments.LayoutControlType.CustomerZip6:
                // 得意先郵便番号７
                case Arguments.LayoutControlType.CustomerZip7:
                // 納品先コード
                case Arguments.LayoutControlType.DeliveryCustomerCode:
                // 納品先郵便番号
                case Arguments.LayoutControlType.DeliveryCustomerZip:
                // 納品先住所１
                case Arguments.LayoutControlType.DeliveryCustomerAddress1:
                // 納品先住所２
                case Arguments.LayoutControlType.DeliveryCustomerAddress2:
                // 納品先名
                case Arguments.LayoutControlType.DeliveryCustomerName:
                // 納品先SO名
                case Arguments.LayoutControlType.DeliveryCustomerContactPerson:
                // 納品先TEL
                case Arguments.LayoutControlType.DeliveryCustomerTel:
                // 納品先FAX
                case Arguments.LayoutControlType.DeliveryCustomerFax:
                // 明細課税区分
                case Arguments.LayoutControlType.DetailTaxClass:
                // 明細課税区分記号
                case Arguments.LayoutControlType.DetailTaxClassSimbol:
                // 品番型番・色・サイズ・科目
                case Arguments.LayoutControlType.DetailModelNumber:
                case Arguments.LayoutControlType.DetailColor:
                case Arguments.LayoutControlType.DetailSize:
                case Arguments.LayoutControlType.DetailSubject:
                // ClmA 特カテゴリ
                case Arguments.LayoutControlType.DetailCategoryOnlyReturnedOrDiscount:
                // 得意先TEL ヤマト用
                case Arguments.LayoutControlType.CustomerTelForYamato:
                // ページ数
                case Arguments.LayoutControlType.PageNum:
                // 総消費税額用の金額表示ラベル１
                case Arguments.LayoutControlType.TotalTitleByTax1:
                // 総消費税額用の金額表示ラベル２
                case Arguments.LayoutControlType.TotalTitleByTax2:
                // 総消費税額用の金額表示ラベル１
                case Arguments.LayoutControlType.ConsumptionTaxTitle1:
                // 総消費税額用の金額表示ラベル２
                case Arguments.LayoutControlType.ConsumptionTaxTitle2:
                    // 明細VMの任意フォーマットに形成したテキストセットメソッドに処理を渡す
                    adjustText.Text = CreateStringText(adjustText.DataContext);
                    break;

                //-------------------------------------------------------
                // 明細のFormNoデータもNumの仲間だけど、カンマ区切りのない8B数字で表示しなければならないのでここで分岐
                case Arguments.LayoutControlType.DetailFormNo:
                // ClmA用伝票番号
                case Arguments.LayoutControlType.FormNo:
                // ClmA 開始伝票番号
                case Arguments.LayoutControlType.FormNoStart:
                // ClmA 終了伝票番号
                case Arguments.LayoutControlType.FormNoEnd:
                    // Slip numbers are printed zero-padded and without commas instead of using the
                    // number format.
                    adjustText.Text = CreateFormNoText(adjustText.DataContext);
                    break;

                //-------------------------------------------------------
                // ラベル
                // 左寄せパネル
                //-------------------------------------------------------
                case Arguments.LayoutControlType.Label:
                case Arguments.LayoutControlType.LeftAlignedPanel:
                    // Only labels and panels are bound, so edits to their DisplayString show up
                    // live.
                    adjustText.SetBinding(AdjustText.TextProperty, CreateDisplayTextBinding(adjustText.DataContext));
                    break;

                //-------------------------------------------------------
                // Int64でカンマ区切りでない記載を求められている場合
                // カンマ区切りによって幅の調整を求められている場合
                //-------------------------------------------------------
                // 数量入力欄
                case Arguments.LayoutControlType.NumTextBox:
                // 明細数量
                case Arguments.LayoutControlType.Quantity:
                // 明細入数
                case Arguments.LayoutControlType.Each:
                // 明細単価
                case Arguments.LayoutControlType.Price:
                // 明細金額
                case Arguments.LayoutControlType.TotalWithoutTax:
                // ClmA売上Cl用の金額表示ラベル１
                case Arguments.LayoutControlType.RecieptPrice:
                // ClmA売上Cl用の金額表示ラベル２
                case Arguments.LayoutControlType.RecieptIncludedTax:
                // 前回御請求の「請求額」
                case Arguments.LayoutControlType.PrevTotal:
                // 前回御請求の「入金額」
                case Arguments.LayoutControlType.PaidMoney:
                // 前回御請求の「繰越残高」
                case Arguments.LayoutControlType.CarryOver:
                // 今回御請求の「今回御買上額」
                case Arguments.LayoutControlType.ThisBuy:
                // 今回御請求の「今回御請求額」
                case Arguments.LayoutControlType.ThisTotal:
                // 明細売上金額
                case Arguments.LayoutControlType.DetailSaleMoney:
                // 明細入金金額
                case Arguments.LayoutControlType.DetailPaidMoney:
                // 明細入り数
                case Arguments.LayoutControlType.DetailNumberOfCase:
                // 明細総数
                case Arguments.LayoutControlType.DetailCase:
                // 見積用 明細税抜金額
                case Arguments.LayoutControlType.DetailTotalWithoutTax:
                // 見積用 明細消費税額
                case Arguments.LayoutControlType.DetailConsumptionTax:
                // 見積用 明細見積金額
                case Arguments.LayoutControlType.DetailQuotePrice:
                // ClmA鑑用の金額ラベル１
                case Arguments.LayoutControlType.TotalAmountByTax1:
                // ClmA鑑用の金額ラベル２
                case Arguments.LayoutControlType.TotalAmountByTax2:
                // ClmA鑑用の金額１
                case Arguments.LayoutControlType.ConsumptionTax1:
                // ClmA鑑用の金額２
                case Arguments.LayoutControlType.ConsumptionTax2:
                // 明細VMの任意フォーマットに形成したテキストセットメソッドに処理を渡す
                    adjustText.Text = CreateNumText(adjustText.DataContext);
                    // The text is computed once when the control is created and does not follow
                    // later value changes.
                    break;

                //-------------------------------------------------------
                // Total（消費税なし）、ConsumptionTax（源泉徴収／消費税）
                //-------------------------------------------------------
                case Arguments.LayoutControlType.Total:
                    // Total and the tax amounts are bound rather than set once, so they refresh
                    // when their values or format settings change.
                    adjustText.SetBinding(AdjustText.TextProperty, CreateNumTextBinding(adjustText.DataContext));
                    break;
                case Arguments.LayoutControlType.ConsumptionTax:
                case Arguments.LayoutControlType.GensenZeigaku:
                    adjustText.SetBinding(AdjustText.TextProperty, CreateNumTextBindingWithTaxCounting(adjustText.DataContext));
                    break;


                //-------------------------------------------------------
                // Dateか、和暦指定かに分岐（和暦プロパティの処理を挟むため専用メソッドを伝える）
                //-------------------------------------------------------
                case Arguments.LayoutControlType.DateTextBox:
                // 明細日付
                case Arguments.LayoutControlType.DetailFormDate:
                // ClmA取引日（開始-終了共用）
                case Arguments.LayoutControlType.FormDate:
                // ClmA集計期間（終了）
                case Arguments.LayoutControlType.CutoffDate:
                // ClmA発行日
                case Arguments.LayoutControlType.IssueDate:
                // ClmA納品予定日
                case Arguments.LayoutControlType.DeliveryDueDate:
                    // 明細VMの任意フォーマットに形成したテキストセットメソッドに処理を渡す
                    adjustText.Text = CreateDateText(adjustText.DataContext);
                    // The era setting from Founder is applied inside CreateDateText.
                    break;

                //-------------------------------------------------------
                // 頁番号
                //-------------------------------------------------------
                case Arguments.LayoutControlType.PageIndexLabel:
                    // 頁番号の出力処理を呼び出す
                    adjustText.Text = CreatePageNumText(adjustText.DataContext);
                    break;

                //-------------------------------------------------------
                // 何もしないパターン
                //-------------------------------------------------------
                case Arguments.LayoutControlType.Line:
                case Arguments.LayoutControlType.Rectangle:
                case Arguments.LayoutControlType.Table:
                case Arguments.LayoutControlType.Image:
                case Arguments.LayoutControlType.SalesPersonSeals:
                case Arguments.LayoutControlType.RecieptCopyLabel:
                    // Graphic and stamp elements carry no text, so nothing is set.
                    break;
            }
        }

        /// <summary>StringFormat以下に派生するLC要素のText値をセットするメソッド</summary>
        /// <param name="dataContext">CommonクラスのIStringFormatを継承したデータクラスのバインディングに設定するデータコンテキスト</param>
        private static string CreateStringText(object dataContext)
        {
            // IStringFormat型へのキャスト
            var iStringFormat = dataContext as IStringFormat;

            // 文字列に表示する値をVM側で定義したヘルパーで成形
            return FormatHelper.StringFormatToDisplayString((string)GetValue(dataContext),
                                                             iStringFormat.StringPrefix,
                                                             iStringFormat.StringSuffix);
        }

        /// <summary>伝票番号に対する表示処理を付与したタグをセットする</summary>
        /// <param name="dataContext">CommonクラスのIStringFormatを継承したデータクラスのバインディングに設定するデータコンテキスト</param>
        private static string CreateFormNoText(object dataContext)
        {
            // IStringFormat型へのキャスト
            var formDivisionIface = dataContext as IStringFormat;
            // A null value yields a null string, which is then printed as empty text below.
            var formNo = GetValue(dataContext)?.ToString();

            // String型のfomatNoの数値のVMが用いるメソッドを用いたStringのPrefixの成形
            var prefix = formDivisionIface.StringPrefix ?? "";

            // String型のfomatNoの数値のVMが用いるメソッドを用いたStringのSuffixの成形
            var suffix = formDivisionIface.StringSuffix ?? "";

            if (string.IsNullOrEmpty(formNo))
            {
                return string.Empty;
            }
            else
            {
                // Pads to at least eight digits, so "123" prints as "00000123" and a nine-digit
                // number stays unpadded. Text that is not an int throws here: non-numeric text
                // raises FormatException, and values above int.MaxValue raise OverflowException.
                // Prefix and suffix are joined only when a number exists.
                return prefix + string.Format("{0:00000000}", int.Parse(formNo)) + suffix;
            }
        }

        /// <summary>数値に対する表示処理を付与したタグをセットする</summary>
        /// <param name="dataContext">CommonクラスのINumFormatを継承したデータクラスがViewと最初にバインディングするViewModelのデータコンテキスト</param>
        private static string CreateNumText(object dataContext)
        {
            // These are the exclusive display bounds, 13 digits, used only for Total and ThisBuy.
            const long maxDisplayableNumber = 1000000000000L;
            const long minDisplayableNumber = -1000000000000L;
            // INumFormat型へのキャスト
            var iNumFormat = dataContext as INumFormat;
            // The unboxing cast accepts only a boxed decimal or null. Any other value type from
            // GetValue throws InvalidCastException.
            var descriptionData = (decimal?)GetValue(dataContext);
            var model = dataContext as LayoutControlViewModel;

            if (model.LayoutControlType == Arguments.LayoutControlType.Total
                || model.LayoutControlType == Arguments.LayoutControlType.ThisBuy)
            {
                // The limit is 10^12 in either direction. 999,999,999,999 still prints, while
                // 1,000,000,000,000 becomes the asterisk mask. A null value compares false on both
                // sides, so it falls through to normal formatting.
                if (descriptionData >= maxDisplayableNumber || descriptionData <= minDisplayableNumber)
                {
                    return "************";
                }
            }

            // 消費税・源泉徴収で請求時に合算の場合は専用の文字列に変換
            if (model.LayoutControlType == Arguments.LayoutControlType.ConsumptionTax
                | model.LayoutControlType == Arguments.LayoutControlType.GensenZeigaku)
            {
                // Only a FormViewModel parent carries TaxCounting. Under any other parent the
                // number is formatted normally.
                if (model?.ParentContent is FormViewModel form)
                {
                    // When tax is counted at billing time, the fixed heading string replaces the
                    // number. Comma, prefix and zero settings are then not applied.
                    if (form.TaxCounting.Value == Domain.Model.TaxCounting.ExcludedDetailed)
                    {
                        return ExcludedDetailedString;
                    }
                }
            }
            // ビューでの表示の際にカンマ区切りなどの成形処理を施した数値を返す
            return FormatHelper.NumFormatToDisplayString(descriptionData,
                                                         iNumFormat.IsDisplayComma,
                                                         iNumFormat.NumberPrefix,
                                                         iNumFormat.NumberSuffix,
                                                         iNumFormat.NumberNegate,
                                                         iNumFormat.IsDisplayZero);
        }

        /// <summary>数値に対する表示処理を付与したタグをセットするバインディング</summary>
        /// <param name="dataContext">CommonクラスのINumFormatを継承したデータクラスが
        /// Viewと最初にバインディングするViewModelのデータコンテキスト</param>
        private static MultiBinding CreateNumTextBinding(object dataContext)
        {
            var binding = new Binding()
            {
                Source = dataContext,
                Mode = BindingMode.OneWay,
                Path = new PropertyPath(GetTextBindingPath(dataContext))
            };

            var isDisplayCommaBinding = new Binding()
            {
                Source = dataContext,
                Mode = BindingMode.OneWay,
                Path = new PropertyPath("IsDisplayComma")
            };

            var isDisplayZeroBinding = new Binding()
            {
                Source = dataContext,
                Mode = BindingMode.OneWay,
                Path = new PropertyPath("IsDisplayZero")
            };

            var numberPrefixBinding = new Binding()
            {
                Source = dataContext,
                Mode = BindingMode.OneWay,
                Path = new PropertyPath("NumberPrefix")
            };

            var numberSuffixBinding = new Binding()
            {
                Source = dataContext,
                Mode = BindingMode.OneWay,
                Path = new PropertyPath("NumberSuffix")
            };

            var negateBinding = new Binding()
            {
                Source = dataContext,
                Mode = BindingMode.OneWay,
                Path = new PropertyPath("NumberNegate")
            };

            var multiBinding = new MultiBinding()
            {
                Converter = _numFormatToDisplayTextConverter,
                ConverterParameter = ((LayoutControlViewModel)dataContext).LayoutControlType,
                Bindings = { binding, isDisplayCommaBinding, numberPrefixBinding, numberSuffixBinding, negateBinding, isDisplayZeroBinding }
            };
            return multiBinding;
        }
        /// <summary>源泉徴収/消費税に数値に対する表示処理を付与したタグをセットするバインディング</summary>
        /// <param name="dataContext">CommonクラスのINumFormatを継承したデータクラスがViewと最初にバインディングするViewModelのデータコンテキスト</param>
        private static MultiBinding CreateNumTextBindingWithTaxCounting(object dataContext)
        {
            var numBinding = new Binding
            {
                Source = dataContext,
                Mode = BindingMode.OneWay,
                Path = new PropertyPath(GetTextBindingPath(dataContext))
            };

            var isDisplayCommaBinding = new Binding()
            {
                Source = dataContext,
                Mode = BindingMode.OneWay,
                Path = new PropertyPath("IsDisplayComma")
            };

            var isDisplayZeroBinding = new Binding()
            {
                Source = dataContext,
                Mode = BindingMode.OneWay,
                Path = new PropertyPath("IsDisplayZero")
            };

            var numberPrefixBinding = new Binding()
            {
                Source = dataContext,
                Mode = BindingMode.OneWay,
                Path = new PropertyPath("NumberPrefix")
            };

            var numberSuffixBinding = new Binding()
            {
                Source = dataContext,
                Mode = BindingMode.OneWay,
                Path = new PropertyPath("NumberSuffix")
            };

            var negateBinding = new Binding()
            {
                Source = dataContext,
                Mode = BindingMode.OneWay,
                Path = new PropertyPath("NumberNegate")
            };

            // Zero display is left out here on purpose and appended after the tax-counting binding
            // below, to keep the index order that this converter expects.
            var multiBinding = new MultiBinding()
            {
                Converter = _numFormatWithTaxCountinToDisplayTextConverter,
                ConverterParameter = ((LayoutControlViewModel)dataContext).LayoutControlType,
                Bindings = { numBinding, isDisplayCommaBinding, numberPrefixBinding, numberSuffixBinding, negateBinding }
            };
            // The tax-counting state is bound from the parent form, so the converter re-evaluates
            // when it changes. It must be added after the five bindings above and before
            // IsDisplayZero. The converter reads values by index: value, comma, prefix, suffix,
            // negate, tax counting, zero.
            var convertProperty = new Binding()
            {
                Source = dataContext,
                Mode = BindingMode.OneWay,
                Path = new PropertyPath("ParentContent.TaxCounting.Value")
            };
            multiBinding.Bindings.Add(convertProperty);
            multiBinding.Bindings.Add(isDisplayZeroBinding);
            return multiBinding;
        }

        /// <summary>LayoutControlTypeに基づいてviewmodelのデータにバインドするプロパティパスを返す</summary>
        /// <param name="dataContext">バインディングに設定するデータコンテキスト</param>
        /// <returns>バインドするプロパティパスを返す</returns>
        public static string GetTextBindingPath(object dataContext)
        {
            var viewModel = dataContext as LayoutControlViewModel;
            if (viewModel == null)
            {
                return null;
            }

            switch (viewModel.LayoutControlType)
            {
                // 品番
                case Arguments.LayoutControlType.ProductCode:
                    // These paths mirror the properties read in GetValue. Keep both switches in
                    // step when adding a type, or the bound text and the computed text diverge.
                    return $"Parent.Row.Data.ProductCode";

                // 品名
                case Arguments.LayoutControlType.ProductName:
                    return $"Parent.Row.Data.ProductName";

                // 単位（※InkosekiTableCell内）
                case Arguments.LayoutControlType.Unit:
                    return $"Parent.Row.Data.Unit";

                // 備考
                case Arguments.LayoutControlType.Note:
                    return $"Parent.Row.Data.Note";

                // 明細番号
                case Arguments.LayoutControlType.DetailFormNo:
                    return $"Parent.Row.Data.DetailFormNo";

                // 明細入数
                case Arguments.LayoutControlType.Each:
                    return $"Parent.Row.Data.Each";

                // 明細数量
                case Arguments.LayoutControlType.Quantity:
                    return $"Parent.Row.Data.Quantity";

                // 明細単価
                case Arguments.LayoutControlType.Price:
                    return $"Parent.Row.Data.Price";

                // 明細日付
                case Arguments.LayoutControlType.DetailFormDate:
                    return $"Parent.Row.Data.DetailFormDate";

                // 明細売上金額
                case Arguments.LayoutControlType.DetailSaleMoney:
                    return $"Parent.Row.Data.DetailSaleMoney";

                // 明細入金金額
                case Arguments.LayoutControlType.DetailPaidMoney:
                    return $"Parent.Row.Data.DetailPaidMoney";

                // 明細課税区分
                case Arguments.LayoutControlType.DetailTaxClass:
                    return $"Parent.Row.Data.DetailTaxClass";

                // 明細課税区分記号
                case Arguments.LayoutControlType.DetailTaxClassSimbol:
                    return $"Parent.Row.Data.DetailTaxClassSimbol";

                // 明細入り数
                case Arguments.LayoutControlType.DetailNumberOfCase:
                    return $"Parent.Row.Data.DetailNumberOfCase";

                // 明細総数（ケース）
                case Arguments.LayoutControlType.DetailCase:
                    return $"Parent.Row.Data.DetailCase";

                // 品番型番
                case Arguments.LayoutControlType.DetailModelNumber:
                    return $"Parent.Row.Data.DetailModelNumber";

                // 色・カラー
                case Arguments.LayoutControlType.DetailColor:
                    return $"Parent.Row.Data.DetailColor";

                // サイズ
                case Arguments.LayoutControlType.DetailSize:
                    return $"Parent.Row.Data.DetailSize";

                // 科目
                case Arguments.LayoutControlType.DetailSubject:
                    return $"Parent.Row.Data.DetailSubject";

                // 見積用 明細税抜金額
                case Arguments.LayoutControlType.DetailTotalWithoutTax:
                    return $"Parent.Row.Data.DetailTotalWithoutTax";

                // 見積用 明細消費税額
                case Arguments.LayoutControlType.DetailConsumptionTax:
                    return $"Parent.Row.Data.DetailConsumptionTax";

                // 見積用 明細見積金額
                case Arguments.LayoutControlType.DetailQuotePrice:
                    return $"Parent.Row.Data.DetailQuotePrice";

                // ClmA 明細特カテゴリ
                case Arguments.LayoutControlType.DetailCategoryOnlyReturnedOrDiscount:
                    return $"Parent.Row.Data.DetailCategoryOnlyReturnedOrDiscount";

                // ラベル
                // 左寄せパネル
                case Arguments.LayoutControlType.Label:
                case Arguments.LayoutControlType.LeftAlignedPanel:
                    return $"DisplayString";

                // 新システム帳票データの場合フォームのデータ
                default:
                    // This matches the Data.Value fallback in GetValue for form-level elements.
                    return $"Data.Value";
            }
        }

        /// <summary>表示欄で日付時刻データをString型にして扱う際にVMで成形した文字列をセットする</summary>
        /// <param name="dataContext">CommonクラスのStringFormatを継承したデータクラスバインディングに設定するデータコンテキスト</param>
        private static string CreateDateText(object dataContext)
        {
            //IDateFormat型へのキャスト
            var iDateFormat = dataContext as IDateFormat;
            // 年号が指定されているならバインドする年号のデータとその他書式プロパティを指定
            // 和暦データの成形を行うCSharp-Helperを用いてString型に変換
            var datetimeData = (DateTime?)GetValue(dataContext);

            // A missing date prints as an empty string.
            if (!datetimeData.HasValue) return string.Empty;

            //ViewModelから和暦指定を呼び出す
            var wareki = ((FormChildViewModel)dataContext).Founder.Era;
            return datetimeData.HasValue ?
                FormatHelper.DateFormatToDisplayString(datetimeData.Value, wareki, iDateFormat.FormatString) : string.Empty;
        }

        /// <summary>頁数に対する表示処理を付与したタグをセットする</summary>
        /// <param name="dataContext">CommonクラスのIPageFormatを継承したデータクラスがViewと最初にバインディングするViewModelのデータコンテキスト</param>
        private static string CreatePageNumText(object dataContext)
        {
            // Lcへのキャスト
            var layout = dataContext as LayoutControlViewModel;

            // IPageFormatへのキャスト
            var iNumFormat = dataContext as IPageFormat;

            // 　総頁
            var totalPage = layout.ParentContent.PageCount;

            int page;
            // 帳票上の現在ページ
            if (IsInTableCell(layout))
            {
                // A zero-based PageIndex becomes a one-based page number, so index 0 prints as
                // page 1.
                page = (((layout.Parent as TableCellViewModel).Table.Parent as PageViewModel).PageIndex + 1);
            }
            else
            {
                page = ((layout.Parent as PageViewModel).PageIndex + 1);
            }

            // String型の成形したページ付き頁のVMが提供するメソッドを利用
            return FormatHelper.PageFormatToDisplayString(page, totalPage, iNumFormat.NumberOfPagesFormat, layout.Founder.StartPageNumber);
        }


        /// <summary>テキスト項目の表示内容をバインドする</summary>
        /// <param name="dataContext">バインディングに設定するデータコンテキスト</param>
        /// <returns>テキスト項目が表示する内容をViewModelの属性DisplayStringにバインディングしたBinding</returns>
        private static Binding CreateDisplayTextBinding(object dataContext)
        {
            // TwoWay sends text changes back to DisplayString through the converter.
            return new Binding()
            {
                Source = dataContext,
                Mode = BindingMode.TwoWay,
                Path = new PropertyPath("DisplayString"),
                Converter = _displayStringToDisplayTextConverter,
                ConverterParameter = null
            };
        }

        /// <summary>入力欄...入力欄以外の枠線を引く為のスタイルを追加する
        /// formViewの各文要素が作られる際に備えてここに置いていあるが、
        /// UIComponentの現在の構造から考えてViewがlistviewで制御してるから、要素に対するStyleの追加はなくてもいいはず</summary>
        /// <param name="style">対象となるコントロールのスタイル</param>
        /// <param name="dataContext">対象要素のビューモデル</param>
        private static void AddVisibleFormatStyle(Style style, object dataContext)
        {
            var iFormVisible = dataContext as LayoutControlViewModel;
            // Lc型でなければ処理終了
            if (iFormVisible == null) return;
            
            // The switch reads the captured iFormVisible rather than the context argument. Both
            // refer to the same object here.
            string GetDataTriggerPathForVisible(object context)
            {
                switch (iFormVisible.LayoutControlType)
                {
                    case Arguments.LayoutControlType.Title:
                        return $"ParentContent.IsTitleVisible";
                    case Arguments.LayoutControlType.FormDate:
                        return $"ParentContent.IsFormDateVisible";
                    case Arguments.LayoutControlType.CutoffDate:
                        return $"ParentContent.IsCutoffDateVisible";
                    case Arguments.LayoutControlType.IssueDate:
                        return $"ParentContent.IsIssueDateVisible";
                    case Arguments.LayoutControlType.DeliveryDueDate:
                        return $"ParentContent.IsDeliveryDueDateVisible";
                    case Arguments.LayoutControlType.FormNo:
                        return $"ParentContent.IsFormNoVisible";
                    case Arguments.LayoutControlType.FormNoStart:
                        return $"ParentContent.IsFormNoStartVisible";
                    case Arguments.LayoutControlType.FormNoEnd:
                        return $"ParentContent.IsFormNoEndVisible";
                    case Arguments.LayoutControlType.Abstract:
                        return $"ParentContent.IsAbstractVisible";
                    //見積属性
                    case Arguments.LayoutControlType.QuoteSubject:
                        return $"ParentContent.IsQuoteSubjectVisible";
                    case Arguments.LayoutControlType.QuoteDeliveryDueDate:
                        return $"ParentContent.IsQuoteDeliveryDueDateVisible";
                    case Arguments.LayoutControlType.QuoteDeliveryPlace:
                        return $"ParentContent.IsQuoteDeliveryPlaceVisible";
                    case Arguments.LayoutControlType.QuoteDealProcess:
                        return $"ParentContent.IsQuoteDealProcessVisible";
                    case Arguments.LayoutControlType.QuoteExpirationDate:
                        return $"ParentContent.IsQuoteExpirationDateVisible";
                    //DM属性
                    case Arguments.LayoutControlType.DeliveryDestination:
                        return $"ParentContent.IsDeliveryDestinationVisible";
                    case Arguments.LayoutControlType.CategoryCode:
                        return $"ParentContent.IsCategoryCodeVisible";
                    case Arguments.LayoutControlType.FormDivision:
                        return $"ParentContent.IsFormDivisionVisible";
                    case Arguments.LayoutControlType.OwnCompayCode:
                        return $"ParentContent.IsOwnCompayCodeVisible";
                    case Arguments.LayoutControlType.BusinessName:
                        return $"ParentContent.IsBusinessNameVisible";
                    case Arguments.LayoutControlType.OwnZip:
                        return $"ParentContent.IsOwnZipVisible";
                    case Arguments.LayoutControlType.OwnAddress1:
                        return $"ParentContent.IsOwnAddress1Visible";
                    case Arguments.LayoutControlType.OwnAddress2:
                        return $"ParentContent.IsOwnAddress2Visible";
                    case Arguments.LayoutControlType.OwnTel:
                        return $"ParentContent.IsOwnTelVisible";
                    case Arguments.LayoutControlType.OwnFax:
                        return $"ParentContent.IsOwnFaxVisible";
                    case Arguments.LayoutControlType.SalesPerson:
                        return $"ParentContent.IsSalesPersonVisible";
                    case Arguments.LayoutControlType.OwnMailAddress:
                        return $"ParentContent.IsOwnMailAddressVisible";
                    case Arguments.LayoutControlType.OwnHomepage:
                        return $"ParentContent.IsOwnHomepageVisible";
                    case Arguments.LayoutControlType.CustomerCorporateCode:
                        return $"ParentContent.IsCustomerCorporateCodeVisible";
                    case Arguments.LayoutControlType.CustomerCode:
                        return $"ParentContent.IsCustomerCodeVisible";
                    case Arguments.LayoutControlType.CustomerName:
                        return $"ParentContent.IsCustomerNameVisible";
                    case Arguments.LayoutControlType.CustomerZip:
                        return $"ParentContent.IsCustomerZipVisible";
                    case Arguments.LayoutControlType.CustomerAddress1:
                        return $"ParentContent.IsCustomerAddress1Visible";
                    case Arguments.LayoutControlType.CustomerAddress2:
                        return $"ParentContent.IsCustomerAddress2Visible";
                    case Arguments.LayoutControlType.CustomerTel:
                        return $"ParentContent.IsCustomerTelVisible";
                    case Arguments.LayoutControlType.CustomerTelForYamato:
                        return $"ParentContent.IsCustomerTelForYamatoVisible";
                    case Arguments.LayoutControlType.CustomerFax:
                        return $"ParentContent.IsCustomerFaxVisible";
                    case Arguments.LayoutControlType.CustomerDepartment:
                        return $"ParentContent.IsCustomerDepartmentVisible";
                    case Arguments.LayoutControlType.CustomerPosition:
                        return $"ParentContent.IsCustomerPositionVisible";
                    case Arguments.LayoutControlType.CustomerContactPerson:
                        return $"ParentContent.IsCustomerContactPersonVisible";
                    case Arguments.LayoutControlType.CustomerTitle:
                        return $"ParentContent.IsCustomerTitleVisible";
                    case Arguments.LayoutControlType.BillingCustomerCode:
                        return $"ParentContent.IsBillingCustomerCodeVisible";
                    case Arguments.LayoutControlType.BillingCustomerName:
                        return $"ParentContent.IsBillingCustomerNameVisible";
                    case Arguments.LayoutControlType.CustomerZip1:
                        return $"ParentContent.IsCustomerZip1Visible";
                    case Arguments.LayoutControlType.CustomerZip2:
                        return $"ParentContent.IsCustomerZip2Visible";
                    case Arguments.LayoutControlType.CustomerZip3:
                        return $"ParentContent.IsCustomerZip3Visible";
                    case Arguments.LayoutControlType.CustomerZip4:
                        return $"ParentContent.IsCustomerZip4Visible";
                    case Arguments.LayoutControlType.CustomerZip5:
                        return $"ParentContent.IsCustomerZip5Visible";
                    case Arguments.LayoutControlType.CustomerZip6:
                        return $"ParentContent.IsCustomerZip6Visible";
                    case Arguments.LayoutControlType.CustomerZip7:
                        return $"ParentContent.IsCustomerZip7Visible";
                    case Arguments.LayoutControlType.DeliveryCustomerCode:
                        return $"ParentContent.IsDeliveryCustomerCodeVisible";
                    case Arguments.LayoutControlType.DeliveryCustomerZip:
                        return $"ParentContent.IsDeliveryCustomerZipVisible";
                    case Arguments.LayoutControlType.DeliveryCustomerAddress1:
                        return $"ParentContent.IsDeliveryCustomerAddress1Visible";
                    case Arguments.LayoutControlType.DeliveryCustomerAddress2:
                        return $"ParentContent.IsDeliveryCustomerAddress2Visible";
                    case Arguments.LayoutControlType.DeliveryCustomerName:
                        return $"ParentContent.IsDeliveryCustomerNameVisible";
                    case Arguments.LayoutControlType.DeliveryCustomerContactPerson:
                        return $"ParentContent.IsDeliveryCustomerContactPersonVisible";
                    case Arguments.LayoutControlType.DeliveryCustomerTel:
                        return $"ParentContent.IsDeliveryCustomerTelVisible";
                    case Arguments.LayoutControlType.DeliveryCustomerFax:
                        return $"ParentContent.IsDeliveryCustomerFaxVisible";

                    // 合計欄
                    // 請求額（消費税額なし）
                    case Arguments.LayoutControlType.Total:
                        return $"ParentContent.IsTotalVisible";
                    case Arguments.LayoutControlType.ConsumptionTax:
                        return $"ParentContent.IsConsumptionTaxVisible";
                    // 前回御請求
                    // 税抜請求額・総合計
                    case Arguments.LayoutControlType.TotalWithoutTax:
                        return $"ParentContent.IsTotalWithoutTaxVisible";
                    // 請求額
                    case Arguments.LayoutControlType.PrevTotal:
                        return $"ParentContent.IsPrevTotalVisible";
                    // 入金額
                    case Arguments.LayoutControlType.PaidMoney:
                        return $"ParentContent.IsPaidMoneyVisible";
                    // 繰越残高
                    case Arguments.LayoutControlType.CarryOver:
                        return $"ParentContent.IsCarryOverVisible";
                    // 今回御請求
                    // 今回御買上額
                    case Arguments.LayoutControlType.ThisBuy:
                        return $"ParentContent.IsThisBuyVisible";
                    // 今回御請求額
                    case Arguments.LayoutControlType.ThisTotal:
                        return $"ParentContent.IsThisTotalVisible";

                    // 明細欄
                    // 伝票日付
                    case Arguments.LayoutControlType.DetailFormDate:
                        return $"ParentContent.IsDetailFormDateVisible";
                    // 伝票番号
                    case Arguments.LayoutControlType.DetailFormNo:
                        return $"ParentContent.IsDetailFormNoVisible";
                    // 品番
                    case Arguments.LayoutControlType.ProductCode:
                        return $"ParentContent.IsProductCodeVisible";
                    // 品名
                    case Arguments.LayoutControlType.ProductName:
                        return $"ParentContent.IsProductNameVisible";
                    // 単位
                    case Arguments.LayoutControlType.Unit:
                        return $"ParentContent.IsUnitVisible";
                    // 数量
                    case Arguments.LayoutControlType.Quantity:
                        return $"ParentContent.IsQuantityVisible";
                    // 入数
                    case Arguments.LayoutControlType.Each:
                        return $"ParentContent.IsEachVisible";
                    // 単価
                    case Arguments.LayoutControlType.Price:
                        return $"ParentContent.IsPriceVisible";
                    // 売上金額
                    case Arguments.LayoutControlType.DetailSaleMoney:
                        return $"ParentContent.IsDetailSaleMoneyVisible";
                    // 入金金額
                    case Arguments.LayoutControlType.DetailPaidMoney:
                        return $"ParentContent.IsDetailPaidMoneyVisible";
                    // 課区
                    case Arguments.LayoutControlType.DetailTaxClass:
                        return $"ParentContent.IsDetailTaxClassVisible";
                    // 課区記号
                    case Arguments.LayoutControlType.DetailTaxClassSimbol:
                        return $"ParentContent.IsDetailTaxClassSimbolVisible";
                    // 入数
                    case Arguments.LayoutControlType.DetailNumberOfCase:
                        return $"ParentContent.IsDetailNumberOfCaseVisible";
                    // 総数
                    case Arguments.LayoutControlType.DetailCase:
                        return $"ParentContent.IsDetailCaseVisible";
                    // 品番
                    case Arguments.LayoutControlType.DetailModelNumber:
                        return $"ParentContent.IsDetailModelNumberVisible";
                    // 色・カラー
                    case Arguments.LayoutControlType.DetailColor:
                        return $"ParentContent.IsDetailColorVisible";
                    // サイズ
                    case Arguments.LayoutControlType.DetailSize:
                        return $"ParentContent.IsDetailSizeVisible";
                    // 備考
                    case Arguments.LayoutControlType.Note:
                        return $"ParentContent.IsNoteVisible";
                    // 科目+
                    case Arguments.LayoutControlType.DetailSubject:
                        return $"ParentContent.IsDetailSubjectVisible";

                    // 見積属性
                    case Arguments.LayoutControlType.DetailTotalWithoutTax:
                        return $"ParentContent.IsDetailTotalWithoutTaxVisible";
                    case Arguments.LayoutControlType.DetailConsumptionTax:
                        return $"ParentContent.IsDetailConsumptionTaxVisible";
                    case Arguments.LayoutControlType.DetailQuotePrice:
                        return $"ParentContent.IsDetailQuotePriceVisible";

                    // 頁番号
                    case Arguments.LayoutControlType.PageIndexLabel:
                        return $"ParentContent.IsPageIndexLabelVisible";

                    // 明細カテゴリ
                    case Arguments.LayoutControlType.DetailCategoryOnlyReturnedOrDiscount:
                        return $"ParentContent.IsDetailCategoryOnlyReturnedOrDiscountVisible";

                    // 頁2総頁数
                    case Arguments.LayoutControlType.PageNum:
                        return $"ParentContent.IsPageNumVisible";

                    // 総消費税額用の金額ラベルなど
                    case Arguments.LayoutControlType.TotalTitleByTax1:
                        return $"ParentContent.IsTotalTitleByTax1Visible";
                    case Arguments.LayoutControlType.TotalTitleByTax2:
                        return $"ParentContent.IsTotalTitleByTax2Visible";
                    case Arguments.LayoutControlType.ConsumptionTaxTitle1:
                        return $"ParentContent.IsConsumptionTaxTitle1Visible";
                    case Arguments.LayoutControlType.ConsumptionTaxTitle2:
                        return $"ParentContent.IsConsumptionTaxTitle2Visible";
                    case Arguments.LayoutControlType.TotalAmountByTax1:
                        return $"ParentContent.IsTotalAmountByTax1Visible";
                    case Arguments.LayoutControlType.TotalAmountByTax2:
                        return $"ParentContent.IsTotalAmountByTax2Visible";
                    case Arguments.LayoutControlType.ConsumptionTax1:
                        return $"ParentContent.IsConsumptionTax1Visible";
                    case Arguments.LayoutControlType.ConsumptionTax2:
                        return $"ParentContent.IsConsumptionTax2Visible";

                    // 他
                    case Arguments.LayoutControlType.Image:
                    case Arguments.LayoutControlType.LeftAlignedPanel:
                    case Arguments.LayoutControlType.SalesPersonSeals:
                    case Arguments.LayoutControlType.GensenZeigaku:
                    case Arguments.LayoutControlType.RecieptPrice:
                    case Arguments.LayoutControlType.RecieptIncludedTax:
                    case Arguments.LayoutControlType.RecieptCopyLabel:
                        // 項目表示属性が存在しないLcなどしたらここでreturn
                        return null;
                }
                return null;
            }
            var path = GetDataTriggerPathForVisible(dataContext);
            // Types without a visibility flag get no trigger at all.
            if (path == null) return;
            var binding = new Binding { Source = dataContext, Path = new PropertyPath(path) };
            // The trigger fires only when the form's visibility flag is false. A true or
            // unresolved flag leaves the element shown.
            var trigger = new DataTrigger { Binding = binding, Value = false };
            if (IsInTableCell(iFormVisible))
            {
                // Inside a table cell the text is only made transparent, so the cell keeps its
                // space and the row layout does not shift. Elsewhere the element is collapsed and
                // takes no space.
                trigger.Setters.Add(new Setter(TextBlock.ForegroundProperty, Brushes.Transparent));
            }
            else
            {
                trigger.Setters.Add(new Setter(TextBlock.VisibilityProperty, Visibility.Collapsed));
            }
            style.Triggers.Add(trigger);
        }
    }
}
