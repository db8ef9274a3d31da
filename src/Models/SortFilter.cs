/*
 * Names the property a table is sorted by and the direction. CreateNew starts ascending, and each
 * InvertOrderDirection call flips it, so two calls return to ascending.
 */
namespace BaseRazorClassLibrary.Models
{
    public class SortFilter
    {
        public string PropertyName { get; set; }
        public bool AscendingOrder { get; set; }

        public static SortFilter CreateNew(string propertyName)
        {
            return new SortFilter { PropertyName = propertyName, AscendingOrder = true };
        }

        public void InvertOrderDirection()
        {
            AscendingOrder = !AscendingOrder;
        }
    }
}
