/*
 * Tests form-edit behaviour that needs no window. Setting an invoice form type on the edit view
 * model must give the tab its icon and a title ending in the layout name. Every icon URI produced
 * for control and form types must name a resource compiled into the presentation assembly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Presentation.Dialog;
using Obtato.Elvevio.Presentation.Helpers;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Arguments;
using Obtato.Elvevio.Presentation.ViewModels.FormEdit.Helpers;
using Obtato.Seikyu.BizLogic.DI;
using Unity;
using Unity.Lifetime;
using Xunit;

namespace Obtato.Elvevio.Presentation.FormEdit.Tests
{
    // The form-edit screen's jobs that run without WPF: the tab of an opened layout and the icons.
    public class FormEditJoinTests
    {
        [Fact]
        public void InvoiceLayoutTypeGivesTheTabItsTitleAndIcon()
        {
            // Registered before the view model is created; the container-controlled lifetime makes
            // every resolve return one instance.
            UnitySingleton.Container.RegisterType<IUIVisualizerService, WPFUIVisualizerService>(new ContainerControlledLifetimeManager());
            var edit = new FormEditViewModel { Layout = new SectionLayout { LayoutName = "A4" } };

            // As InitializeEditLayout copies the opened layout's type.
            edit.FormType = FormType.Invoice;

            Assert.Equal("/Resources/Images/TabIcon/DetailViewInvoice.ico", edit.DisplayIconUri?.OriginalString);
            Assert.EndsWith(" - A4", edit.DisplayName);
        }

        [Fact]
        public void EveryToolAndFormIconIsBuiltIn()
        {
            var assembly = typeof(FormTypeHelper).Assembly;
            HashSet<string> built;
            // Reads the keys of the assembly's compiled WPF resources, which are lower-case paths
            // without a leading slash, so the URIs below are trimmed and lower-cased to match.
            using (var reader = new ResourceReader(assembly.GetManifestResourceStream("Obtato.Elvevio.Presentation.g.resources")))
                built = new HashSet<string>(reader.Cast<DictionaryEntry>().Select(e => (string)e.Key));

            var asked = new List<Uri>();
            foreach (LayoutControlType type in Enum.GetValues(typeof(LayoutControlType)))
                try { asked.Add(type.ToIconUri()); } catch (NotSupportedException) { }
            foreach (FormType type in Enum.GetValues(typeof(FormType)))
                try { asked.Add(type.GetMinimumIconUri()); } catch (NotSupportedException) { }

            Assert.All(asked.Where(uri => uri != null), uri => Assert.Contains(uri.OriginalString.TrimStart('/').ToLowerInvariant(), built));
        }
    }
}
