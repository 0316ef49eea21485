namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// A delegate that is used to indicate that the containing image for a macro
	/// has updated so an event was sent; parameters passed to the triggered methods: 
	/// (object sender, ImageUpdatedEventArgs e).
    /// </summary>
    public delegate void ImageUpdatedEventHandler(object sender, ImageUpdatedEventArgs e);

    /// <summary>
    /// A macro is able to produce an image object for UI purposes.
    /// Specifically, a macro can return create an Image object usable
    /// by the System.Windows.Forms.ListView.LargeImageList.Images collection.
    /// When used in the ListView, the two indexes by which an icon can
    /// be retrieved are defined by the macro's 16x16 or 32x32 identifying
    /// them by uid.
    /// </summary>
    internal interface IImageContainer
    {
        /// <summary>
        /// Raise this event at the appropriate time to
        /// indicate that the icon is updated.
        /// </summary>
        event ImageUpdatedEventHandler ImageUpdated;
    }    
}
