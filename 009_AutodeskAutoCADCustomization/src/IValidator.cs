namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// This interface is used with PropertyBag properties to provide a client with 
    /// a data source of items with a specific property that will be validated based on 
    /// this validator's isValid method. Used in Uid, Name and Label properties.
    /// </summary>
    public interface IValidator
    {
        /// <summary>
        /// Validates an item; event parameters includes the Changed value for 
        /// a specific item to be validated and a the data source.
        /// </summary>
        bool isValid(PropertySpecEventArgs e);
    }
}
