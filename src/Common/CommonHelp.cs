using bigprogramme.Views;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace bigprogramme.Common
{
    public class CommonHelp
    {
        /// <summary>
        /// Filled by GetControlList(parent, T); callers clear it first.
        /// </summary>
        public static List<DependencyObject> _dependencyObjectList = new List<DependencyObject>();

        /// <summary>
        /// 面板中的通道卡片
        /// </summary>
        public static List<UCNewChannelCard> ForeachControls(Panel panel)
        {
            return panel.Children.OfType<UCNewChannelCard>().ToList();
        }

        /// <summary>
        /// Adds every T below parent to _dependencyObjectList; the second argument only names T.
        /// </summary>
        public static void GetControlList<T>(DependencyObject parent, T type) where T : DependencyObject
        {
            _dependencyObjectList.AddRange(GetControlList<T>(parent));
        }

        /// <summary>
        /// Every T below parent, found through the logical tree, so the content of a collapsed
        /// Expander is found too.
        /// </summary>
        public static List<T> GetControlList<T>(DependencyObject parent) where T : DependencyObject
        {
            List<T> list = new List<T>();
            foreach (object child in LogicalTreeHelper.GetChildren(parent))
            {
                if (child is T)
                {
                    list.Add((T)child);
                }
                if (child is DependencyObject)
                {
                    list.AddRange(GetControlList<T>((DependencyObject)child));
                }
            }
            return list;
        }
    }
}
