/*
 * Describes one ribbon panel entry for data binding: a name and a selection flag stored as WPF
 * dependency properties, plus a plain panel id.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Autodesk.AutoCAD.Customization
{
    public class RibbonPanelListItem:DependencyObject
    {
        /// <summary>
        /// Registers both properties once per type, before any instance exists. PanelName defaults
        /// to null and IsSelected to false. A change to either affects measure and arrange of the
        /// element and its parent, and the values are inherited by descendants.
        /// </summary>
        static RibbonPanelListItem()
        {
            PanelNameProperty = DependencyProperty.Register( "PanelName", typeof(String), typeof(RibbonPanelListItem),
                                              new FrameworkPropertyMetadata((String)null,FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.Inherits, null));

            IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(RibbonPanelListItem),
                                        new FrameworkPropertyMetadata(false,FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.Inherits, null));

        }

        public static readonly DependencyProperty PanelNameProperty;

        public static readonly DependencyProperty IsSelectedProperty;

        public bool IsSelected
        {
            get { return (bool)GetValue(RibbonPanelListItem.IsSelectedProperty); }
            set { SetValue(RibbonPanelListItem.IsSelectedProperty, value); }
        }

        public string PanelName
        {
            get { return (string)GetValue(RibbonPanelListItem.PanelNameProperty); }
            set { SetValue(RibbonPanelListItem.PanelNameProperty, value); }
        }
        
        private String mRibbonPanelId;
        /// <summary>
        /// RibbonPanelId is a plain field-backed property, so setting it raises no change
        /// notification.
        /// </summary>
        public String RibbonPanelId
        {
            get { return mRibbonPanelId; }
            set { mRibbonPanelId = value; }
        }
    }
}
