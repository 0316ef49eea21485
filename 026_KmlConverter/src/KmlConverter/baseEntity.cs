using System;
using System.Globalization;

namespace KmlConverter
{
    /**
     * <summary>
     * Abstract class containing all kml type object
     * </summary>
     */
    public abstract class baseEntity
    {
        //Variables to all type entity
        protected coord[] arrayOfCoord;
        /// <summary>
        /// KmlConverter compares this string to tell points from other entities, so each subclass
        /// must set a distinct value.
        /// </summary>
        protected string entityType;
        /// <summary>
        /// Set by initializeFolder and used in placemark ids and names.
        /// </summary>
        protected int entityNumber;
        protected altitudeModeEnum altitudeMode;
        protected string styleName;
        protected byte[] lineColor;
        protected float width;
        protected byte[] polyColor;
        protected bool polyFill;
        protected bool polyOutline;
        protected string layer;
        /// <summary>
        /// Index into the folder list, set by initializeFolder and matched by getFolderLayer.
        /// </summary>
        protected int numLayer;
        /// <summary>
        /// A leading k_blockrefIdf or k_textIdf in this text chooses how points are written.
        /// </summary>
        protected string desc;

        //Method who how all classes how to descend in this folder to write in KML
        public abstract FeatureType createKml();

        //Get and set for baseEntity type

        /**
         * <summary> Get all array of coord with Longitude, Latitude and Altitude </summary>
         * <return> array of coord </return>
         */
        public coord[] getCoord() { return arrayOfCoord; }

        /**
         * <summary> Set all array of coord with Longitude, Latitude and Altitude </summary>
         * <param name="arrayOfCoord"> array of coord </param>
         */
        public void setCoord(coord[] arrayOfCoord) { this.arrayOfCoord = arrayOfCoord; }

        /**
         * <summary> Return the type of the entity </summary>
         * <return> string on the entity </return>
         */
        public string getEntityType() { return entityType; }

        /**
         * <summary> Return the polyline color </summary>
         * <return> polyline color </return>
         */
        public byte[] getLineColor() { return lineColor; }

        /**
         * <summary> Set the polyline color </summary>
         * <param name="lineColor"> polyline color </param>
         */
        public void setLineColor(byte[] lineColor) { this.lineColor = lineColor; }

        /**
         * <summary> Return the polyline width </summary>
         * <return> polyline width </return>
         */
        public float getWidth() { return width; }

        /**
         * <summary> Set the polyline width </summary>
         * <param name="width"> polyline width </param>
         */
        public void setWidth(float width) { this.width = width; }
       
        /**
         * <summary> Return the color of polyline background </summary>
         * <return> color of polyline background </return>
         */
        public byte[] getPolyColor() { return polyColor; }

        /**
         * <summary> Set the color of polyline background </summary>
         * <param name="polyColor"> color of polyline background </param>
         */
        public void setPolyColor(byte[] polyColor) { this.polyColor = polyColor; }

        /**
         * <summary> Return if the polyline is fill or not </summary>
         * <return> true or false </return>
         */
        public bool getPolyFill() { return polyFill; }

        /**
         * <summary> Set if the polyline is fill or not </summary>
         * <param name="polyFill"> true or false </param>
         */
        public void setPolyFill(bool polyFill) { this.polyFill = polyFill; }

        /**
         * <summary> Return if the polyline is outlined or not </summary>
         * <return> true or false </return>
         */
        public bool getPolyOutline() { return polyOutline; }

        /**
         * <summary> Set if the polyline is outlined or not </summary>
         * <param name="polyOutline"> Set if the polyline is outlined or not </param>
         */
        public void setPolyOutline(bool polyOutline) { this.polyOutline = polyOutline; }

        /**
         * <summary> Return the Name of the style </summary>
         * <return> Name of style </return>
         */
        public string getStyleName() { return styleName; }

        /**
         * <summary> Set the Name of the style </summary>
         * <param name="styleName">Name of style </param>
         */
        public void setStyleName(string styleName) { this.styleName = styleName; }
       
        /**
         * <summary> Return the layer name of the entity </summary>
         * <return> name of layer </return>
         */
        public string getLayer() { return layer; }

        /**
         * <summary> Set the layer name of the entity </summary>
         * <param name="layer">name of layer </param>
         */
        public void setLayer(string layer) { this.layer = layer; }

        /**
         * <summary> Return the description of a layer </summary>
         * <return> The description of a entity </return>
         */
        public string getDesc() { return desc; }

        /**
         * <summary> Set the description of a layer </summary>
         * <param name="desc">The description of a entity </param>
         */
        public void setDesc(string desc) { this.desc = desc; }
        
        /**
         * <summary> Get number of layer </summary>
         * <return> Return the number of layer </return>
         */
        public int getNumLayer() { return numLayer; }

         /**
         * <summary> Set number of layer </summary>
         * <param name="numLayer">Integer with number of layer </param>
         */
        public void setNumLayer(int numLayer) { this.numLayer = numLayer; }

        /**
         * <summary> Set number of entity </summary>
         * <param name="entityNumber">Integer with number of entity </param>
         */
        public void setEntityNumber(int entityNumber) { this.entityNumber = entityNumber; }


        //Another Functions

        /**
         * <summary> Sent a string and return vector with color </summary>
         * <param name="color"> A string like color </param>
         * <return> A array of byte </return>
         */
        public byte[] getColor(string color)
        {
            // The result is always 4 bytes. The string is read as hex pairs, e.g. "0a0b0c0d" gives
            // {10,11,12,13}. A shorter string leaves the remaining bytes zero. More than 8
            // characters runs past the array, and an odd length throws in Substring.
            byte[] colorbyte = new byte[4];
            for (int i = 0; i < color.Length; i += 2)
            {
                // Bytes keep the order of the pairs in the string; nothing is reordered.
                colorbyte[i / 2] = byte.Parse(color.Substring(i, 2), NumberStyles.HexNumber);
            }
            return colorbyte;
        }

        /**
         * <summary> Get the lenght of the polyline </summary>
         * <param name="line"> Vector with all points of the line </param>
         * <return> The sum of the distances between the points of the line </return>
         */
        public string getLenght(coord[] line)
        {
            double x, y, u;
            double len = 0;
            // This sums straight-line 3D distances between neighbouring points, in the raw
            // coordinate units. For example, (0,0,0) to (3,4,0) adds 5. Fewer than two points
            // gives 0. double.Parse uses the current culture.
            for (int i = 0; i < line.Length - 1; i++)
            {
                x = double.Parse(line[i].getLongitude()) - double.Parse(line[i + 1].getLongitude());
                y = double.Parse(line[i].getLatitude()) - double.Parse(line[i + 1].getLatitude());
                u = double.Parse(line[i].getAltitude()) - double.Parse(line[i + 1].getAltitude());
                len += Math.Sqrt(Math.Pow(x, 2) + Math.Pow(y, 2) + Math.Pow(u, 2));
            }
            // Returned as text using the default number formatting.
            return "" + len;
        }
    }
}
