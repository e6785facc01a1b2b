/*
 * Backs a fixed text label on the form. Its displayed string is stored as the data of a Label
 * model with string format and fixed-item type, and Load reads it back from there.
 */
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
   public class StaticLabelViewModel : InputFormItemViewModel, IStaticText, IData
   {
      public override void Initialize(LayoutControlType controlType)
      {
         base.Initialize(controlType);
         // New labels align to the top left.
         HorizontalAlignment = HorizontalAlignment.Left;
         VerticalAlignment = VerticalAlignment.Top;
      }

      public override void Save()
      {
         if (Model == null)
            _model = new Domain.Model.Label();

         base.Save();

         if (!(Model is Label item))
            return;

         item.Data.Data = DisplayString;
         item.Data.FormatType = BoxFormatType.String;
         item.Data.DataType = BoxDataType.FixedItem;
      }

      protected override void Load()
      {
         base.Load();

         if (!(Model is Label item))
            return;

         // The control type is fixed to Label, and its display name fills DataType.
         LayoutControlType = LayoutControlType.Label;
         DataType = LayoutControlTypeHelper.ToDisplayString(LayoutControlType);
         DisplayString = item.Data.Data;
      }

      /// <summary>
      /// Edits to the text refresh a containing LeftAlignPanelViewModel; under any other parent
      /// nothing happens here.
      /// </summary>
      protected override void OnDisplayStringChanged()
      {
         if (Parent is LeftAlignPanelViewModel parent)
         {
            parent.UpdateDisplayString();
         }
      }
   }
}
