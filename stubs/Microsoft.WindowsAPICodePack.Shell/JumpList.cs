// Stand-in for the taskbar jump list of the Windows API Code Pack (not served by the package
// registry). The list is kept in memory; Refresh makes the built categories the applied list.
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.WindowsAPICodePack.Taskbar
{
    public enum JumpListKnownCategoryType
    {
        Neither,
        Recent,
        Frequent,
    }

    public interface IJumpListItem
    {
        string Path { get; set; }
    }

    public class JumpListLink : IJumpListItem
    {
        public JumpListLink(string pathValue, string titleValue)
        {
            Path = pathValue;
            Title = titleValue;
        }

        public string Path { get; set; }

        public string Title { get; set; }

        public string Arguments { get; set; }
    }

    public class JumpListCustomCategory
    {
        private readonly List<IJumpListItem> _items = new List<IJumpListItem>();

        public JumpListCustomCategory(string categoryName)
        {
            Name = categoryName;
        }

        public string Name { get; set; }

        public IReadOnlyList<IJumpListItem> Items => _items;

        public void AddJumpListItems(params IJumpListItem[] items)
        {
            _items.AddRange(items);
        }
    }

    public class JumpList
    {
        private readonly List<JumpListCustomCategory> _categories = new List<JumpListCustomCategory>();

        /// <summary>The categories of the last refreshed list.</summary>
        public static IReadOnlyList<JumpListCustomCategory> Applied { get; private set; } = new JumpListCustomCategory[0];

        public static JumpList CreateJumpList() => new JumpList();

        public JumpListKnownCategoryType KnownCategoryToDisplay { get; set; }

        public void AddCustomCategories(params JumpListCustomCategory[] customCategories)
        {
            _categories.AddRange(customCategories);
        }

        public void Refresh()
        {
            Applied = _categories.ToList();
        }
    }
}
