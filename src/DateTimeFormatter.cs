/*
 * Formatters are pooled: CreateFormatter reuses one given back by Dispose and overwrites its
 * settings. The localized unit formats are cached in one static array shared by all formatters.
 * The first GetFormatString builds it, and ChangeLanguage clears it so the next call reads the new
 * language.
 */
using System.Collections.Generic;
using System.Text;

// Writes a count of seconds for a countdown: Clock "05:09", Normal "1h 2m" in the current language.
// It starts at the largest unit (Auto: the largest that is not zero) and shows unitCount units from there.
public class DateTimeFormatter
{
    private static readonly int[] UnitSeconds = { 86400, 3600, 60, 1 };
    private static readonly string[] UnitKeys = { "{0}d", "{0}h", "{0}m", "{0}s" };
    private static string[] _unitFormats;
    private static Stack<DateTimeFormatter> _pool = new Stack<DateTimeFormatter>();

    private DateTimeFormatMaxUnit _maxUnit;
    private DateTimeFormatType _type;
    private int _unitCount;

    public static DateTimeFormatter CreateFormatter(DateTimeFormatMaxUnit maxUnit, DateTimeFormatType type, int unitCount = 4)
    {
        DateTimeFormatter formatter = _pool.Count > 0 ? _pool.Pop() : new DateTimeFormatter();
        formatter._maxUnit = maxUnit;
        formatter._type = type;
        formatter._unitCount = unitCount;
        return formatter;
    }

    public void Dispose()
    {
        _pool.Push(this);
    }

    public static void Clear()
    {
        _pool.Clear();
    }

    public static void ChangeLanguage()
    {
        _unitFormats = null;
    }

    public string GetFormatString(int seconds)
    {
        if (_unitFormats == null)
        {
            _unitFormats = new string[UnitKeys.Length];
            for (int i = 0; i < UnitKeys.Length; i++)
            {
                _unitFormats[i] = Common.LocalizedStringForKey(UnitKeys[i], false);
            }
        }
        // Negative counts are written as zero.
        int rest = System.Math.Max(seconds, 0);
        // Minute starts at minutes (index 2); Day and Auto start at days.
        int unit = _maxUnit == DateTimeFormatMaxUnit.Minute ? 2 : 0;
        // Auto skips leading units that are zero but stops at seconds: 3725 s starts at hours, and
        // 5 s starts at seconds.
        while (_maxUnit == DateTimeFormatMaxUnit.Auto && unit < 3 && rest < UnitSeconds[unit])
        {
            unit++;
        }
        StringBuilder text = new StringBuilder();
        // The end is capped at seconds. Tracing 3725 s with Auto, Clock and unitCount 2: 1 h, then
        // 2 m, giving "01:02", and the 5 s left are dropped.
        for (int end = System.Math.Min(unit + _unitCount, UnitSeconds.Length); unit < end; unit++)
        {
            // The first unit is not wrapped: with Minute, 3725 s shows 62 minutes.
            int value = rest / UnitSeconds[unit];
            rest -= value * UnitSeconds[unit];
            if (text.Length > 0)
            {
                text.Append(_type == DateTimeFormatType.Clock ? ":" : " ");
            }
            text.Append(_type == DateTimeFormatType.Clock ? value.ToString("D2") : string.Format(_unitFormats[unit], value));
        }
        return text.ToString();
    }
}
