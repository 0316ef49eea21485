using System;
using System.Xml.Serialization;
using System.IO;

namespace KmlConverter
{
    /**
     * <summary>
     * Longitude, Latitude, and Altitude for one point of the space
     * </summary>
     */
    public struct coord
    {
        /// <summary>
        /// Coordinates are kept as strings so they go into the KML text unchanged. Equality checks
        /// elsewhere compare these strings, so "1.0" and "1" count as different values.
        /// </summary>
        private string longitude;
        private string latitude;
        private string altitude;

        /**
         * <summary> Struct constructor </summary>
         * <param name="longitude"> Longitude value as a string </param>
         * <param name="latitude"> Latitude value as a string </param>
         * <param name="altitude"> Altitude/Elevation value as a string </param>
         */
        public coord(string longitude, string latitude, string altitude)
        {
            this.longitude = longitude;
            this.latitude = latitude;
            this.altitude = altitude;
        }

        /**
         * <summary> Set the longitude value </summary>
         * <param name="longitude"> longitude value as a string </param>
         */
        public void setLongitude(string longitude) { this.longitude = longitude; }

        /**
         * <summary> Set the latitude value </summary>
         * <param name="latitude"> latitude value as a string </param>
         */
        public void setLatitude(string latitude) { this.latitude = latitude; }

        /**
         * <summary> Set the altitude value </summary>
         * <param name="altitude"> altitude value as a string </param>
         */
        public void setAltitude(string altitude) { this.altitude = altitude; }

        /**
         * <summary> Get the longitude value </summary>
         * <return> Longitude value as a string </return>
         */
        public string getLongitude() { return this.longitude; }

        /**
         * <summary> Get the latitude value </summary>
         * <return> Latitude value as a string </return>
         */
        public string getLatitude() { return this.latitude; }

        /**
         * <summary> Get the altitude value </summary>
         * <return> Altitude value as a string </return>
         */
        public string getAltitude() { return this.altitude; }
    }

    /** 
     * <summary> Create a kml file with all objects as Kml </summary>
     * <remarks> 
     * KmlConverter create a only .kml file with structure xml created by Google Earth now.
     * </remarks>
     */
    public class KmlConverter
    {
        /**
         * <summary> Text finder for text marker in KMZ File </summary>
         */
        public static string k_textIdf = "<txt>";

        /**
         * <summary> Block finder for a googleEarth block reference in KMZ File </summary>
         */
        public static string k_blockrefIdf = "<abr>";

        /**
         * <summary> StyleId for style singele normal-mode of blockref </summary>
         */
        public static string k_blockref_styleId1 = "kn_placemark_circle";

        /**
         * <summary> StyleId for style singele highlight-mode of blockref</summary>
         */
        public static string k_blockref_styleId2 = "kh_placemark_circle_highlight";

        protected string title;
        protected baseEntity[] entity;

        /**
         * <summary> Class constructor - Creates a KMZ dependent of the type of entity </summary>
         * <param name="entity"> Entities with all information about how the entity must be </param>
         */
        public KmlConverter(baseEntity[] entity)
        {
            this.entity = new baseEntity[entity.Length];
            // The converter keeps the caller's array, so the setStyleName, setEntityNumber and
            // setNumLayer calls below change the caller's entities.
            this.entity = entity;
        }

        /**
         * <summary> Return the title of the KMZ file</summary>
         * <return> KMZ file name </return>
         */
        public string getFile() { return title; }

        /**
         * <summary> Create a *.kml file with the file name how title of the document </summary>
         * <param name="title"> KML file name </param>
         */
        public void createFileKml(string title)
        {
            // The title is used both as the output path and, cut by getOnlyName, as the document
            // name.
            this.title = title;
            KmlType kmllayout = new KmlType();
            DocumentType document = new DocumentType();
            document.name = getOnlyName(this.title);
            document.description = "Created by Civil Design Extension for Google Earth";
            document.visibility = true;
            document.open = true;
            bool foundblockref = false;

            //Calculates the num of baseEntity not points
            int numbase = this.getNumOfEntityNotPoint(ref foundblockref);

            //Creates instance of pointEntity to verify if the entity is point
            coord[] arrcoord = new coord[0];
            // This empty point is only used to read the point type string for the comparisons
            // below.
            pointEntity pt = new pointEntity(arrcoord);

            //Meet the Style vector
            int numStyleItems = numbase;
            // Two extra slots are kept at the end for the shared normal and highlight icon styles.
            // Example: 3 lines, 1 block point and 2 plain points give numbase 4 and an array of 6.
            if (foundblockref) numStyleItems+=2;
            StyleSelectorType[] arrayOfStyle = new StyleSelectorType[numStyleItems];

            int numStyle = 0;
            //Write in style vector
            for (int i = 0; (numStyle < numbase && i < this.entity.Length); i++)
            {
                //if is not a point or is a block reference
                if ((this.entity[i].getEntityType() != pt.getEntityType()) || ((this.entity[i].getEntityType() == pt.getEntityType()) && (this.entity[i].getDesc().Length >= k_blockrefIdf.Length) && (this.entity[i].getDesc().Substring(0, k_blockrefIdf.Length) == k_blockrefIdf)))
                {
                    // The style name is built from the type and the array index, e.g.
                    // "lineeEntity" + "Style" + 5 gives "lineeEntityStyle5". Placemarks refer to
                    // it as "#kh" + name, which matches the ids set in addStyle and
                    // addBlockrefStyleMap.
                    this.entity[i].setStyleName(this.entity[i].getEntityType() + "Style" + i);

                    //Write block ref
                    if ((this.entity[i].getEntityType() == pt.getEntityType()) && (this.entity[i].getDesc().Length >= k_blockrefIdf.Length) && (this.entity[i].getDesc().Substring(0, k_blockrefIdf.Length) == k_blockrefIdf))
                    {
                        // A block point gets a StyleMap that points to the two shared icon styles,
                        // not a line or polygon style.
                        arrayOfStyle[numStyle] = addBlockrefStyleMap(k_blockref_styleId1, k_blockref_styleId2, this.entity[i].getStyleName());
                    }
                    //Write Style
                    else
                    {
                        arrayOfStyle[numStyle] = addStyle(this.entity[i].getStyleName(), this.entity[i].getLineColor(), this.entity[i].getWidth(), this.entity[i].getPolyColor(), this.entity[i].getPolyFill(), this.entity[i].getPolyOutline());
                    }
                    numStyle++;
                }
            }
            // This must run after the loop. At this point numStyle equals numbase, so it fills the
            // two slots kept free above.
            if (foundblockref) addBlockrefStyle(k_blockref_styleId1, k_blockref_styleId2, ref arrayOfStyle, numStyle);

            /* Initialize all folder to use in this layout
             * entity - Type entityKml;
             * arrayOfTrue - Each position of the array = numbers of items in each new folder 
             */

            //creates all headers of the folders
            int[] arrayOfTrue = initializeFolder();

            FeatureType[] arrayOfFolder = new FeatureType[arrayOfTrue.Length];
            for (int i = 0; i < arrayOfTrue.Length; i++)
            {
                // There is one folder for each distinct layer, in the order the layers first
                // appear in the entity array.
                arrayOfFolder[i] = getFolderLayer(i, arrayOfTrue[i]);
            }

            document.Items = arrayOfStyle;
            document.Items1 = arrayOfFolder;
            kmllayout.Item = document;

            //Converts to xml 
            XmlSerializer setXmlOutput = new XmlSerializer(kmllayout.GetType());
            // StreamWriter overwrites any existing file at this path. Close is reached only if
            // Serialize returns without throwing.
            StreamWriter file = new StreamWriter(this.title);
            setXmlOutput.Serialize(file, kmllayout);
            file.Close();
        }

        /**
         * <summary> It cuts the path of file </summary>
         * <param name="file"> Path with file name </param>
         * <return> The file name, without the path </return>
         */
        public string getOnlyName(string file)
        {
            string name = "";
            int pos = file.Length - 1;
            // This scans backwards for the last backslash; only '\\' counts as a separator.
            // "C:\\a\\b.kml" gives "b.kml", and a string with no backslash is returned whole.
            for (; pos >= 0 && file.Substring(pos, 1) != "\\"; pos--);
            name = file.Substring(pos + 1);

            return name;
        }

        /**
         * <summary> Get the number of baseEntity not points </summary>
         * <param name="foundblockref"> Set to true if a block reference is found </param>
         */
        public int getNumOfEntityNotPoint(ref bool foundblockref)
        {
            foundblockref = false;
            int count = 0;


            //Creates instance of pointEntity to verify if the entity is point
            coord[] arrcoord = new coord[0];
            pointEntity pt = new pointEntity(arrcoord);
            for (int i = 0; i < entity.Length; i++)
            {
                // A point counts only when its description starts with k_blockrefIdf. Points with
                // other descriptions are left out of the count.
                if (this.entity[i].getEntityType() != pt.getEntityType())
                {
                    count++;
                }
                else if ((this.entity[i].getEntityType() == pt.getEntityType()) && (this.entity[i].getDesc().Length >= k_blockrefIdf.Length) && (this.entity[i].getDesc().Substring(0, k_blockrefIdf.Length) == k_blockrefIdf))
                {
                    count++;
                    foundblockref = true;
                }
            }
            return count;
        }

        /**
         * <summary> Initalize all folder of the different layers inside the file KMZ </summary>
         * <return> Integer, send the size of each folder </return>
         */
        public int[] initializeFolder()
        {
            /* So we can explain this function
             * I descrive you the arrays and the vars
             * howManyLayers = Array with name of each layer {"","","","","",""...}
             * arrayOfTrue = Array with the size of each folder, WITH ORDER ({<<phase>>,<<parcel>>... })
             * length = Calc the length of columns
             * pos = position of new layer in howManyLayers
             */

            //The calcs of lenght = columns
            string[] howManyLayers = new string[entity.Length];
            // Sized to the entity count, because there can never be more distinct layers than
            // entities.
            int[] arrayOfTrue = new int[entity.Length];
            int length = 0;

            //Initialize the all position of the array = 0
            int pos, j;
            for (j = 0; j < arrayOfTrue.Length; j++)
            {
                arrayOfTrue[j] = 0;
            }

            //Initialize all numLayer and entityNumber for all items of the entities
            //Save all position of layers in array
            for (int i = 0; i < entity.Length; i++)
            {
                entity[i].setEntityNumber(i);

                //Get the array position of the layer name
                pos = 0;
                // Linear search among the layers found so far. Names are compared by exact string
                // equality, so names that differ only in case make separate folders.
                for (; pos < length && howManyLayers[pos] != entity[i].getLayer(); pos++) ;

                //If not exist the layer I create a new
                if (pos == length)
                {
                    howManyLayers[length] = entity[i].getLayer();
                    length++;
                }

                // pos is now the index of either the existing layer or the one just added.
                entity[i].setNumLayer(pos); //In the pos number finish the postion of new layer name

                //Cont any itemss and save in casePosition 
                arrayOfTrue[pos]++;
            }

            //Organize the arrayOfItems by position of number layer
            int[] finalArrayTrue = new int[length];
            // The count array is cut down to the distinct layers. No entities gives an empty
            // array, so no folders are written.
            for (int i = 0; i < length; i++)
            {
                finalArrayTrue[i] = arrayOfTrue[i];
            }
            return finalArrayTrue;
        }

        /**
         * <summary> Create a folder of the same layer </summary>
         * <param name="numLayer"> Number of position of the layer </param>
         * <param name="numItem"> Num of items with the layer </param>
         * <return> An array with folders fill </return>
         */
        public FolderType getFolderLayer(int numLayer, int numItem)
        {

            FolderType findFolder = new FolderType();
            findFolder.visibility = true;
            findFolder.open = false;
            FeatureType[] fff = new FeatureType[numItem];

            // Matching entities are gathered in array order, and the loop stops after numItem
            // matches.
            for (int i = 0, j = 0; (j < numItem && i < entity.Length); i++)
            {
                //Search of this numLayer in the entity
                if (entity[i].getNumLayer() == numLayer)
                {
                    fff[j] = entity[i].createKml();
                    j++;
                    // The folder takes its name from the layer of the first matching entity.
                    if (j == 1)findFolder.name = entity[i].getLayer();
                }
            }

            //home folder items
            findFolder.Items1 = fff;

            return findFolder;
        }

        /**
         * <summary> Add style for normal Style in Google Earth </summary>
         * <param name="styleName"> StyleName - it's necessary for who  I call to labelstyle </param>
         * <param name="lineColor"> Color of Line </param>
         * <param name="width"> Width of Line </param>
         * <param name="polyColor"> Color of inside polyline </param>
         * <param name="polyFill"> True it is filled, False it is not filled </param>
         * <param name="polyOutline"> true it is outline, false it is not outline </param>
         * <return> Style KML with all the infomation how I sent </return>
         */
        public StyleType addStyle(string styleName, byte[] lineColor, float width, byte[] polyColor, bool polyFill, bool polyOutline)
        {

            StyleType style = new StyleType();
            // The "kh" prefix must match the "#kh" + styleName that placemarks use as styleUrl.
            style.id = "kh" + styleName;

            LineStyleType LineStyle = new LineStyleType();
            LineStyle.id = "khLine" + styleName;
            LineStyle.color = lineColor;
            LineStyle.width = width;

            PolyStyleType PolyStyle = new PolyStyleType();
            PolyStyle.id = "khPoly" + styleName;
            PolyStyle.color = polyColor;
            PolyStyle.fill = polyFill;
            PolyStyle.outline = polyOutline;

            style.LineStyle = LineStyle;
            style.PolyStyle = PolyStyle;

            return style;
        }

        /**
         * <summary> Add style for a normal-mode/highlight-mode combined style in Google Earth </summary>
         * <param name="styleId1"> StyleId for Style for normal-mode </param>
         * <param name="styleId2"> StyleId for Style for highlight-mode </param>
         * <param name="styleName"> StyleName - used by other Placemarks </param>
         * <return> StyleMap-KML with all the infomation how I sent </return>
         */
        public StyleMapType addBlockrefStyleMap(string styleId1, string styleId2, string styleName)
        {
            StyleMapPairType[] arrayOfStyleMapPair = new StyleMapPairType[2];

            StyleMapPairType Pair1 = new StyleMapPairType();
            // The "#" makes these local references to the style ids that addBlockrefStyle writes
            // into the same document.
            Pair1.styleUrl = "#" + styleId1;
            Pair1.key = styleStateEnum.normal;

            StyleMapPairType Pair2 = new StyleMapPairType();
            Pair2.styleUrl = "#" + styleId2;
            Pair2.key = styleStateEnum.highlight;

            arrayOfStyleMapPair[0] = Pair1;
            arrayOfStyleMapPair[1] = Pair2;

            StyleMapType styleMap = new StyleMapType();
            styleMap.Pair = arrayOfStyleMapPair;
            // The id uses the same "kh" + styleName form, so block placemarks find this map.
            styleMap.id = "kh" + styleName;

            return styleMap;
        }

        /**
         * <summary> Add styles for block reference as normal and highlight mode </summary>
         * <param name="styleId1"> StyleId for Style for normal-mode </param>
         * <param name="styleId2"> StyleId for Style for highlight-mode </param>
         * <param name="arrayOfStyle"> the array of StyleType to add following styles </param>
         * <param name="pos"> the next position the array </param>
         */
        public void addBlockrefStyle(string styleId1, string styleId2, ref StyleSelectorType[] arrayOfStyle, int pos)
        {
            IconStyleIconType Icon;
            IconStyleType IconStyle;
            StyleType style;

            Icon = new IconStyleIconType();
            // Both icon styles use the same scale; they differ only in the icon image and the id.
            Icon.href = "http://maps.google.com/mapfiles/kml/shapes/placemark_circle.png";
            IconStyle = new IconStyleType();
            IconStyle.Icon = Icon;
            IconStyle.scale = 1.2F;
            style = new StyleType();
            style.id = styleId1;
            style.IconStyle = IconStyle;
            // The caller must have kept slots pos and pos + 1 free in the array.
            arrayOfStyle[pos] = style;

            pos++;
            Icon = new IconStyleIconType();
            Icon.href = "http://maps.google.com/mapfiles/kml/shapes/placemark_circle_highlight.png";
            IconStyle = new IconStyleType();
            IconStyle.Icon = Icon;
            IconStyle.scale = 1.2F;
            style = new StyleType();
            style.id = styleId2;
            style.IconStyle = IconStyle;
            arrayOfStyle[pos] = style;
        }
    }
}
