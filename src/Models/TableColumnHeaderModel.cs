/*
 * Describes one table column header: its label, property name, CSS classes, an optional tooltip
 * and whether sorting is on. HasTooltip is false for a null or empty tooltip, but true for one
 * made only of whitespace.
 */
namespace BaseRazorClassLibrary.Models
{
    public class TableColumnHeaderModel
    {
        public string ColumnDisplayName { get; set; }
        public string ColumnPropertyName { get; set; }
        public string CssClasses { get; set; }
        public string? TooltipText { get; set; }
        public bool IsSortable { get; set; }
        public bool HasTooltip => !string.IsNullOrEmpty(TooltipText);

        /// <summary>
        /// TooltipText is left null, so HasTooltip is false until a tooltip is set. Sorting is on
        /// unless enableSorting is passed as false.
        /// </summary>
        public static TableColumnHeaderModel CreateNew(string displayName, string propertyName, string cssClasses, bool enableSorting = true)
        {
            return new TableColumnHeaderModel
            {
                ColumnDisplayName = displayName,
                ColumnPropertyName = propertyName,
                CssClasses = cssClasses,
                IsSortable = enableSorting
            };
        }
    }
}
