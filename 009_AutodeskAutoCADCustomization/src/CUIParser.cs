/*
 * Adapts XmlSerializer so that reading and writing go through XmlSerializationReader1 and
 * XmlSerializationWriter1, whose CustSection methods build or emit the object graph.
 */
namespace Autodesk.AutoCAD.Customization
{
    internal class CUIParser : System.Xml.Serialization.XmlSerializer
    {
        public CUIParser(){}

        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) 
        {
            // The cast throws InvalidCastException unless the reader came from CreateReader below.
            return ((XmlSerializationReader1)reader).Read65_CustSection();
        }

        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() 
        {
            return new XmlSerializationReader1();
        }

        /// <summary>
        /// The writer cast likewise depends on CreateWriter supplying XmlSerializationWriter1.
        /// </summary>
        protected override void Serialize(object value, System.Xml.Serialization.XmlSerializationWriter writer) 
        {
            ((XmlSerializationWriter1)writer).Write64_CustSection(value);
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() 
        {
            return new XmlSerializationWriter1();
        }
    }
}
