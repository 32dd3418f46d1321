using System;

// Amounts are kept as value x 1000^unit.
public static class Helper
{
    // Normalises an amount: a value of 1000 or more moves up a unit, a value below 1 moves down while
    // the unit is above 0.
    public static void FixUnit(ref double value, ref int unit)
    {
        while (value >= 1000)
        {
            value /= 1000;
            unit++;
        }
        while (value < 1 && unit > 0)
        {
            value *= 1000;
            unit--;
        }
    }

    // Adds an amount of any unit, in the larger of the two units, then normalises.
    public static void AddValue(ref double value, ref int unit, double addValue, int addUnit)
    {
        if (addUnit > unit)
        {
            value /= Math.Pow(1000, addUnit - unit);
            unit = addUnit;
        }
        value += addValue / Math.Pow(1000, unit - addUnit);
        FixUnit(ref value, ref unit);
    }
}
