namespace Cortex.Core.Features.DoNotCall;

/// <summary>Phone numbers as people read them.</summary>
public static class PhoneNumber
{
    /// <summary>
    /// A North American number (+1 and ten digits, or ten digits) reads as "(555) 010-0123";
    /// anything else is shown as stored.
    /// </summary>
    public static string Display(string number)
    {
        var digits = new string(number.Where(char.IsDigit).ToArray());
        if (digits.Length == 11 && digits[0] == '1')
            digits = digits[1..];
        else if (digits.Length != 10 || number.TrimStart().StartsWith('+'))
            return number;
        return $"({digits[..3]}) {digits[3..6]}-{digits[6..]}";
    }
}
