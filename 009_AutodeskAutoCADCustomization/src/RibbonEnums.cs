/*
 * Named choices for ribbon elements: button and split-button styles, list and separator styles,
 * image sizes and gallery display.
 */
namespace Autodesk.AutoCAD.Customization
{
  public enum RibbonButtonStyle { LargeWithText, LargeWithHorizontalText, SmallWithText, SmallWithoutText, LargeWithoutText }
  public enum RibbonSplitButtonBehavior { DropDownFollow, DropDownNoFollow, SplitFollow, SplitNoFollow, SplitFollowStaticText }
  public enum RibbonSplitButtonListStyle { Icon, IconText, Descriptive }
  public enum RibbonSeparatorStyle { Line, Spacer, Invisible }
  public enum RibbonImageSize { Standard, Large }
  public enum GalleryDisplayMode { List, ImagesOnly, ImagesWithText, ImagesWithTextAndKeys }
  /// <summary>
  /// The enums from here on name no values, so their fields default to 0, and any number cast to
  /// them keeps its value.
  /// </summary>
  public enum ContextualTabDisplayType { }
  public enum UpdateType { }
  public enum RibbonPanelResizeStyle { }
  public enum RibbonPanelOrient { }
  public enum RibbonFoldPanelResizeStyle { }
  public enum RibbonFoldPanelItemSize { }
  public enum RibbonRowPanelResizeStyle { }
}
