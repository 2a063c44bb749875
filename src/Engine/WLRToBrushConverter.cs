/*
 * Turns a win/loss ratio into 1 or -1 for WPF bindings, using a cutoff chosen by the current
 * game's BettingStrategy: a ratio at or below the cutoff gives -1, anything else gives 1.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace RouletteMatrix.Engine
{
    /// <summary>
    /// Declares an object-to-int conversion; the result is a boxed int, not a brush.
    /// </summary>
    [ValueConversion(typeof(object), typeof(int))]
    public class WLRToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            // Needs CreateGame to have run, since the strategy is read from the current game.
            RouletteGame game = RouletteGame.GetInstance();
            int bettingStrategy = game.BettingStrategy;
            // ChangeType needs an IConvertible value; a null value throws InvalidCastException
            // because double is a value type.
            var ratio = (double)System.Convert.ChangeType(value, typeof(Double));

            // A zero ratio gives 1 whatever the strategy.
            if (ratio == 0.0d)
                return 1;

            // Only strategies 2 to 26 have a cutoff; e.g. with strategy 13, 3.0 gives -1 and 3.2
            // gives 1.
            if (bettingStrategy == 2 && ratio <= 1.03)
                return -1;
            if (bettingStrategy == 3 && ratio <= 1.04)
                return -1;
            if (bettingStrategy == 4 && ratio <= 1.06)
                return -1;
            if (bettingStrategy == 5 && ratio <= 1.07)
                return -1;
            if (bettingStrategy == 6 && ratio <= 1.08)
                return -1;
            if (bettingStrategy == 7 && ratio <= 1.10)
                return -1;
            if (bettingStrategy == 8 && ratio <= 1.10)
                return -1;
            if (bettingStrategy == 9 && ratio <= 1.13)
                return -1;
            if (bettingStrategy == 10 && ratio <= 1.14)
                return -1;
            if (bettingStrategy == 11 && ratio <= 1.14)
                return -1;
            if (bettingStrategy == 12 && ratio <= 1.17)
                return -1;
            if (bettingStrategy == 13 && ratio <= 3.14)
                return -1;
            if (bettingStrategy == 14 && ratio <= 3.76)
                return -1;
            if (bettingStrategy == 15 && ratio <= 4.52)
                return -1;
            if (bettingStrategy == 16 && ratio <= 5.44)
                return -1;
            if (bettingStrategy == 17 && ratio <= 6.52)
                return -1;
            if (bettingStrategy == 18 && ratio <= 7.82)
                return -1;
            if (bettingStrategy == 19 && ratio <= 9.41)
                return -1;
            if (bettingStrategy == 20 && ratio <= 11.29)
                return -1;
            if (bettingStrategy == 21 && ratio <= 13.52)
                return -1;
            if (bettingStrategy == 22 && ratio <= 16.23)
                return -1;
            if (bettingStrategy == 23 && ratio <= 19.50)
                return -1;
            if (bettingStrategy == 24 && ratio <= 22.41)
                return -1;
            if (bettingStrategy == 25 && ratio <= 28.05)
                return -1;
            if (bettingStrategy == 26 && ratio <= 33.70)
                return -1;

            // Reached for ratios above the cutoff and for every strategy outside 2 to 26,
            // including 0 and 1.
            return 1;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            // One-way conversion only.
            throw new NotSupportedException();
        }
    }
}
