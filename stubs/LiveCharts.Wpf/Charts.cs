// Stand-in for the LiveCharts.Wpf chart renderer (not served here): the chart and series types that
// UCDynamicControl uses. The series keep their values; the chart draws nothing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows;

namespace LiveCharts
{
    /// <summary>
    /// A series' points; XAML may give them as text, "0" or "1,2,3".
    /// </summary>
    [TypeConverter(typeof(ChartValuesConverter))]
    public class ChartValues : ObservableCollection<double>
    {
    }

    public class ChartValuesConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            ChartValues values = new ChartValues();
            foreach (string item in ((string)value).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                values.Add(double.Parse(item, CultureInfo.InvariantCulture));
            }
            return values;
        }
    }
}

namespace LiveCharts.Wpf
{
    public class Series : FrameworkElement
    {
        public ChartValues Values { get; set; } = new ChartValues();
    }

    public class LineSeries : Series
    {
    }

    public class ColumnSeries : Series
    {
    }

    public class CartesianChart : FrameworkElement
    {
        public List<Series> Series { get; } = new List<Series>();
    }
}
