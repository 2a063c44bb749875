using System;
using System.Windows.Data;
using System.Globalization;

namespace RouletteMatrix.Engine
{
    /// <summary>
    /// Returns the int 1 or -1 for the UI to map.
    /// </summary>
    [ValueConversion(typeof(object), typeof(int))]
    public class WLRToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            RouletteGame game = RouletteGame.GetInstance();
            int bettingStrategy = game.BettingStrategy;
            var b = (double)System.Convert.ChangeType(value, typeof(Double));

            // A zero ratio means the divisor count was zero, so it is treated as 1.
            if (b == 0.0d)
                return 1;

            // Strategies 2 to 26 each have a threshold, and a ratio at or below it gives -1. With
            // strategy 13, 3.14 gives -1 and 3.15 gives 1. Any other strategy always gives 1.
            if (bettingStrategy == 2 && b <= 1.03)
                return -1;
            if (bettingStrategy == 3 && b <= 1.04)
                return -1;
            if (bettingStrategy == 4 && b <= 1.06)
                return -1;
            if (bettingStrategy == 5 && b <= 1.07)
                return -1;
            if (bettingStrategy == 6 && b <= 1.08)
                return -1;
            if (bettingStrategy == 7 && b <= 1.10)
                return -1;
            if (bettingStrategy == 8 && b <= 1.10)
                return -1;
            if (bettingStrategy == 9 && b <= 1.13)
                return -1;
            if (bettingStrategy == 10 && b <= 1.14)
                return -1;
            if (bettingStrategy == 11 && b <= 1.14)
                return -1;
            if (bettingStrategy == 12 && b <= 1.17)
                return -1;
            if (bettingStrategy == 13 && b <= 3.14)
                return -1;
            if (bettingStrategy == 14 && b <= 3.76)
                return -1;
            if (bettingStrategy == 15 && b <= 4.52)
                return -1;
            if (bettingStrategy == 16 && b <= 5.44)
                return -1;
            if (bettingStrategy == 17 && b <= 6.52)
                return -1;
            if (bettingStrategy == 18 && b <= 7.82)
                return -1;
            if (bettingStrategy == 19 && b <= 9.41)
                return -1;
            if (bettingStrategy == 20 && b <= 11.29)
                return -1;
            if (bettingStrategy == 21 && b <= 13.52)
                return -1;
            if (bettingStrategy == 22 && b <= 16.23)
                return -1;
            if (bettingStrategy == 23 && b <= 19.50)
                return -1;
            if (bettingStrategy == 24 && b <= 22.41)
                return -1;
            if (bettingStrategy == 25 && b <= 28.05)
                return -1;
            if (bettingStrategy == 26 && b <= 33.70)
                return -1;

            return 1;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            // One-way binding only.
            throw new NotSupportedException();
        }
    }
}
