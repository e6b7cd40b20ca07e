// Stand-in for Prism 6's regions (Prism.Regions): the RegionName attached property and RegisterViewWithRegion.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Prism.Regions
{
    public interface IRegionManager
    {
        IRegionManager RegisterViewWithRegion(string regionName, Type viewType);
    }

    public class RegionManager : IRegionManager
    {
        public static readonly DependencyProperty RegionNameProperty =
            DependencyProperty.RegisterAttached("RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, OnRegionNameChanged));

        private static readonly Dictionary<string, DependencyObject> Hosts = new Dictionary<string, DependencyObject>();
        private static event Action<string> HostAdded;

        private readonly Dictionary<string, List<Type>> pending = new Dictionary<string, List<Type>>();

        public RegionManager()
        {
            HostAdded += FillRegion;
        }

        public static string GetRegionName(DependencyObject regionTarget)
        {
            return (string)regionTarget.GetValue(RegionNameProperty);
        }

        public static void SetRegionName(DependencyObject regionTarget, string regionName)
        {
            regionTarget.SetValue(RegionNameProperty, regionName);
        }

        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType)
        {
            if (!pending.TryGetValue(regionName, out var types))
            {
                pending[regionName] = types = new List<Type>();
            }
            types.Add(viewType);
            FillRegion(regionName);
            return this;
        }

        private static void OnRegionNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is string name)
            {
                Hosts[name] = d;
                HostAdded?.Invoke(name);
            }
        }

        private void FillRegion(string regionName)
        {
            if (!Hosts.TryGetValue(regionName, out var host) || !pending.TryGetValue(regionName, out var types))
            {
                return;
            }
            pending.Remove(regionName);
            foreach (var type in types)
            {
                // Views are built with Activator.CreateInstance, so each needs a public
                // parameterless constructor, unlike Prism, which resolves them through its
                // container.
                AddView(host, Activator.CreateInstance(type));
            }
        }

        private static void AddView(DependencyObject host, object view)
        {
            switch (host)
            {
                case ContentControl contentControl:
                    contentControl.Content = view;
                    break;
                case ItemsControl itemsControl:
                    itemsControl.Items.Add(view);
                    break;
                // Panel and Decorator hosts are filled here, while Prism's default adapters cover
                // only ContentControl, ItemsControl and Selector hosts.
                case Panel panel:
                    panel.Children.Add((UIElement)view);
                    break;
                case Decorator decorator:
                    decorator.Child = (UIElement)view;
                    break;
                default:
                    throw new InvalidOperationException($"{host.GetType().Name} cannot host a region.");
            }
        }
    }
}
