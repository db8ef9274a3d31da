using System.ComponentModel.DataAnnotations;

namespace BaseRazorClassLibrary.Validators;

/// <summary>
/// Specifies the minimum value of the data field value.
/// </summary>
public class MinimumAttribute : ValidationAttribute
{
    /// <summary>
    /// Initializes a new instance of the <see cref="MinimumAttribute"/> class
    /// </summary>
    public MinimumAttribute()
    {
        Minimum = 0d;
        MinimumExclusive = false;
    }

    /// <summary>
    ///     Gets or sets the minimum allowable value for the field under validation.
    /// </summary>
    public double Minimum { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether the minimum value
    ///     is an exclusive minimum.
    /// </summary>
    public bool MinimumExclusive { get; set; }

    /// <summary>
    /// Determines whether the specified value of the object is valid.
    /// </summary>
    public override bool IsValid(object? value)
    {
        // Null counts as valid; pair this with [Required] when a value must be present.
        if (value is null)
        {
            return true;
        }

        double doubleValue;
        try
        {
            // Strings are parsed with the current culture, and decimals convert to the nearest
            // double.
            doubleValue = Convert.ToDouble(value);
        }
        catch (Exception ex) when (ex is FormatException or InvalidCastException or OverflowException)
        {
            return false;
        }

        // With Minimum 0 and exclusive, 0 fails and 0.01 passes; inclusive, 0 passes.
        if (MinimumExclusive)
        {
            return Minimum < doubleValue;
        }

        return Minimum <= doubleValue;
    }
}
