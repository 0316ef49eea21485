using System;
using System.Xml.Serialization;

namespace KmlConverter
{
    /**
     * <summary>
     * Child class Polygon to base class Entity
     * </summary>
     */
    public class polygonEntity : baseEntity
    {
        /// <summary>
        /// Start offsets of each ring within arrayOfCoord. The default {0} means a single ring that
        /// uses every coordinate.
        /// </summary>
        private int[] arrayofPolygonIndex;

        /**
         * <summary> Calls constructor of baseEntity </summary>
         */
        public polygonEntity(coord[] arrayOfCoord)
        {
            this.arrayOfCoord = arrayOfCoord;
            this.arrayofPolygonIndex = new int[1];
            this.arrayofPolygonIndex[0] = 0;
            this.entityType = "polygonEntity";
            // This constructor uses relativeToGround; the one taking ring indexes uses absolute.
            this.altitudeMode = altitudeModeEnum.relativeToGround;
            this.lineColor = getColor("ffede491");
            this.width = 2;
            this.polyColor = getColor("7fceb3db");
            this.polyFill = true; 
            this.polyOutline = true;
        }

        /**
         * <summary> Calls constructor of baseEntity </summary>
         * <param name="arrayOfCoord"> array of coordinators </param>
         * <param name="arrayofPolygonIndex"> array of index of polygons </param>
         */
        public polygonEntity(coord[] arrayOfCoord, int[] arrayofPolygonIndex)
        {
            this.arrayOfCoord = arrayOfCoord;
            this.arrayofPolygonIndex = arrayofPolygonIndex;
            this.entityType = "polygonEntity";
            this.altitudeMode = altitudeModeEnum.absolute;
            this.lineColor = getColor("ffede491");
            this.width = 2;
            this.polyColor = getColor("7fceb3db");
            this.polyFill = true;
            this.polyOutline = true;
        }


        /**
		 * <summary> Get all blocks of polygon </summary>
		 * <param name="start"> Position of start the block in the array that include all coords </param>
		 * <param name="end"> Position of end of the block </param>
		 * <return> A polygon with the block </return>
		 */
        private PolygonType getPolygon(int start, int end)
        {
            PolygonType polygon = new PolygonType();
            polygon.altitudeMode = altitudeModeEnum.relativeToGround;
            LinearRingType lineRing = new LinearRingType();

            string arraycoord = "";
            // isTriangle reads from start to start + 3, so every ring must have at least 4
            // coordinates.
            if (!isTriangle(this.getCoord(), start))
            {
                for (int i = start; i < end; i++)
                {
                    arraycoord = arraycoord + this.getCoord()[i].getLongitude() + "," + this.getCoord()[i].getLatitude() + "," + this.getCoord()[i].getAltitude() + " ";
                }
                //rejoins the ends
                arraycoord = arraycoord + this.getCoord()[start].getLongitude() + "," + this.getCoord()[start].getLatitude() + "," + this.getCoord()[start].getAltitude();
            }
            else
            {
                //Here we find the repeat position
                int repeatpos = this.getCoordRip(this.getCoord(), start);

                for (int i = start; i < end; i++)
                {
                    if (!(this.getCoord()[i].getLongitude() == this.getCoord()[repeatpos].getLongitude() && this.getCoord()[i].getLatitude() == this.getCoord()[repeatpos].getLatitude() && this.getCoord()[i].getAltitude() == this.getCoord()[repeatpos].getAltitude()))
                    {
                        arraycoord = arraycoord + this.getCoord()[i].getLongitude() + "," + this.getCoord()[i].getLatitude() + "," + this.getCoord()[i].getAltitude() + " ";
                    }
                }

                arraycoord = this.getCoord()[repeatpos].getLongitude() + "," + this.getCoord()[repeatpos].getLatitude() + "," + this.getCoord()[repeatpos].getAltitude() + " " + arraycoord + this.getCoord()[repeatpos].getLongitude() + "," + this.getCoord()[repeatpos].getLatitude() + "," + this.getCoord()[repeatpos].getAltitude();
            }

            lineRing.coordinates = arraycoord;

            boundaryType bound = new boundaryType();
            bound.LinearRing = lineRing;
            polygon.outerBoundaryIs = bound;
            polygon.altitudeMode = this.altitudeMode;

            return polygon;
        }

        /**
		 * <summary> Find the repeted coordenates </summary>
		 * <param name="arrayOfCoord"> Array of all coords </param>
		 * <param name="pos"> Initial position of a polygon block</param>
		 * <return> Position of any coord repeted </return>
		 */
        public int getCoordRip(coord[] arrayOfCoord, int pos)
        {
            /* Explane that how this works
             * The Triangle is in 3d space
             * We need comparate between 4 positions
             * In the drawing if is necessary eliminate the position 2
             */
            if ((arrayOfCoord[pos].getLongitude() == arrayOfCoord[pos + 1].getLongitude() && arrayOfCoord[pos].getLatitude() == arrayOfCoord[pos + 1].getLatitude() && arrayOfCoord[pos].getAltitude() == arrayOfCoord[pos + 1].getAltitude())  ||
                (arrayOfCoord[pos].getLongitude() == arrayOfCoord[pos + 2].getLongitude() && arrayOfCoord[pos].getLatitude() == arrayOfCoord[pos + 2].getLatitude() && arrayOfCoord[pos].getAltitude() == arrayOfCoord[pos + 2].getAltitude())    ||
                (arrayOfCoord[pos].getLongitude() == arrayOfCoord[pos + 3].getLongitude() && arrayOfCoord[pos].getLatitude() == arrayOfCoord[pos + 3].getLatitude() && arrayOfCoord[pos].getAltitude() == arrayOfCoord[pos + 3].getAltitude())   )
            {
                return pos;
            }
            else if ((arrayOfCoord[pos + 1].getLongitude() == arrayOfCoord[pos + 2].getLongitude() && arrayOfCoord[pos + 1].getLatitude() == arrayOfCoord[pos + 2].getLatitude() && arrayOfCoord[pos + 1].getAltitude() == arrayOfCoord[pos + 2].getAltitude()) ||
                     (arrayOfCoord[pos + 1].getLongitude() == arrayOfCoord[pos + 3].getLongitude() && arrayOfCoord[pos + 1].getLatitude() == arrayOfCoord[pos + 3].getLatitude() && arrayOfCoord[pos + 1].getAltitude() == arrayOfCoord[pos + 3].getAltitude()))
            {
                return pos + 1;
            }
            return pos + 2;
        }

        /**
		 * <summary> True if the polygon is a triangle line </summary>
		 * <param name="arrayOfCoord"> Array of all coords </param>
		 * <param name="pos"> Initial position of a polygon block</param>
		 * <return> True if any of the 4 coords is repeted </return>
		 */
        public bool isTriangle(coord[] arrayOfCoord, int pos)
        {
            // True when any two of the four coordinates starting at pos are equal, compared as
            // strings.
            if ((arrayOfCoord[pos].getLongitude() != arrayOfCoord[pos + 1].getLongitude() || arrayOfCoord[pos].getLatitude() != arrayOfCoord[pos + 1].getLatitude() || arrayOfCoord[pos].getAltitude() != arrayOfCoord[pos + 1].getAltitude()) &&
                     (arrayOfCoord[pos].getLongitude() != arrayOfCoord[pos + 2].getLongitude() || arrayOfCoord[pos].getLatitude() != arrayOfCoord[pos + 2].getLatitude() || arrayOfCoord[pos].getAltitude() != arrayOfCoord[pos + 2].getAltitude()) &&
                     (arrayOfCoord[pos].getLongitude() != arrayOfCoord[pos + 3].getLongitude() || arrayOfCoord[pos].getLatitude() != arrayOfCoord[pos + 3].getLatitude() || arrayOfCoord[pos].getAltitude() != arrayOfCoord[pos + 3].getAltitude()) &&
                     (arrayOfCoord[pos + 1].getLongitude() != arrayOfCoord[pos + 2].getLongitude() || arrayOfCoord[pos + 1].getLatitude() != arrayOfCoord[pos + 2].getLatitude() || arrayOfCoord[pos + 1].getAltitude() != arrayOfCoord[pos + 2].getAltitude()) &&
                     (arrayOfCoord[pos + 1].getLongitude() != arrayOfCoord[pos + 3].getLongitude() || arrayOfCoord[pos + 1].getLatitude() != arrayOfCoord[pos + 3].getLatitude() || arrayOfCoord[pos + 1].getAltitude() != arrayOfCoord[pos + 3].getAltitude()) &&
                     (arrayOfCoord[pos + 2].getLongitude() != arrayOfCoord[pos + 3].getLongitude() || arrayOfCoord[pos + 2].getLatitude() != arrayOfCoord[pos + 3].getLatitude() || arrayOfCoord[pos + 2].getAltitude() != arrayOfCoord[pos + 3].getAltitude()))
            {
                return false;
            }
            return true;
        }

        /**
		 * <summary> Fill a placemark with a polygon line or some polygon lines </summary>
		 * <return> Placemark with polygon lines. The point is with longitude, altitude and latitude </return>
		 */
        public override FeatureType createKml()
        {
            PlacemarkType placemark = new PlacemarkType();

            placemark.id = "Polygon_" + this.entityNumber;
            placemark.name = "Polygon_" + this.entityNumber;
            placemark.description = this.desc;
            placemark.styleUrl = "#kh" + this.styleName;
            placemark.visibility = true;
            placemark.open = false;

            // The geometryType it do multiGeometry with polygonType
            MultiGeometryType multi = new MultiGeometryType();

            // One polygon geometry is made for each ring start index.
            int num = arrayofPolygonIndex.Length;
            GeometryType[] objectGeometry = new GeometryType[num];

            // One polygon for each block of coords
            int i = 0;
            // Ring i spans from index[i] up to, but not including, index[i+1]; the last ring runs
            // to the end. Example: indexes {0,4} with 9 coordinates give the ranges [0,4) and
            // [4,9).
            for (; i < this.arrayofPolygonIndex.Length - 1; i++)
            {
                objectGeometry[i] = getPolygon(this.arrayofPolygonIndex[i], this.arrayofPolygonIndex[i + 1]);
            }
            objectGeometry[i] = getPolygon(this.arrayofPolygonIndex[i], this.getCoord().Length);

            multi.Items = objectGeometry;

            placemark.Item1 = multi;

            return placemark;
        }
    }
}
