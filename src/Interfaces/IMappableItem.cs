/*
 * Describes an item whose mapped flag is read-only while its display and mapping strings are
 * settable, plus a key getter.
 */
namespace BaseRazorClassLibrary.Interfaces
{
    public interface IMappableItem
    {
        bool IsMapped { get; }
        string TextToDisplayIfMapped { get; set; }
        string IdToDisplayIfMapped { get; set; }      
        string ValueToMap { get; set; }

        void SetMappedPropertyAndDisplayText();
        string GetMappingKey();
    }
}
