/*
 * Makes System.Text.Json write an Enumeration as its Name string and read it back through the
 * subclass's FromName.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using BaseRazorClassLibrary.Enumerations;

namespace BaseRazorClassLibrary.TypeConverters
{
    /// <summary>
    /// Reads and writes an <see cref="Enumeration"/> as its Name.
    /// </summary>
    public abstract class EnumerationJsonConverter<T> : JsonConverter<T> where T : Enumeration
    {
        protected abstract T FromName(string name);

        public override T? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // GetString only accepts string tokens. A number or other non-string token makes it
            // throw InvalidOperationException before FromName runs.
            return FromName(reader.GetString()!);
        }

        public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options)
        {
            writer.WriteStringValue(value.Name);
        }
    }
}
