/*
 * Text box bound to a data item. The item's LayoutControlType is saved by name into the TextBox
 * model's data with DataItem type. Load parses that name back into LayoutControlType and then
 * restores its display string, prefix and suffix.
 */
using Obtato.Elvevio.Domain.Helpers;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;

namespace Obtato.Elvevio.Presentation.ViewModels.FormEdit.Common.UIComponents
{
   public class StringBindTextBoxViewModel : StringInputItemBaseViewModel, IBindingData, IData
   {
      public override void Save()
      {
         if (Model == null)
            _model = new Domain.Model.TextBox();

         base.Save();

         if (!(Model is Domain.Model.TextBox item))
            return;

         // Stores the enum name; for example, LayoutControlType.Label becomes "Label", which Load
         // passes to EnumHelper.Parse.
         item.Data.Data = LayoutControlType.ToString();
         item.Data.DataType = BoxDataType.DataItem;
      }

      protected override void Load()
      {
         base.Load();

         if (!(Model is Domain.Model.TextBox item))
            return;

         LayoutControlType = EnumHelper.Parse<LayoutControlType>(item.Data.Data);
         DataType = LayoutControlTypeHelper.ToDisplayString(LayoutControlType);
         StringPrefix = item.Data.StringPrefix;
         StringSuffix = item.Data.StringSuffix;
      }
   }
}
