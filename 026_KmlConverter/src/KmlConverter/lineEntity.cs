using System.Xml.Serialization;

namespace KmlConverter
{
    /**
     * <summary>
     *Child class Line to base class Entity
     * </summary>
     */
    public class lineEntity : baseEntity
    {
        /**
         * <summary> Calls constructor of baseEntity </summary>
         */
        public lineEntity(coord[] arrayOfCoord)
        {
            this.arrayOfCoord = arrayOfCoord;
            // Any value other than the point type makes KmlConverter give this entity its own
            // style.
            this.entityType = "lineeEntity";
            this.altitudeMode = altitudeModeEnum.clampToGround;
            this.lineColor = getColor("ffec0ec0");
            this.width = 2;
            this.polyColor = getColor("7fceb3db");
            this.polyFill = false;
            this.polyOutline = true;
        }

        /**
         * <summary> Fill a placemark with a line </summary>
         * <return> Placemark with line. The line is without altitude </return>
         */
        public override FeatureType createKml()
        {
            PlacemarkType placemark = new PlacemarkType();

            placemark.id = "Line_" + this.entityNumber;
            placemark.name = "Line_" + this.entityNumber;
            placemark.description = this.desc;
            // This matches the style id "kh" + styleName created in KmlConverter.addStyle.
            placemark.styleUrl = "#kh" + this.styleName;

            LineStringType line = new LineStringType();
            string arraycoord = "";
            for (int i = 0; i < this.getCoord().Length; i++)
            {
                // Each coordinate is written as "lon,lat,alt" followed by a space, so tuples are
                // separated by whitespace and the string ends with a space.
                arraycoord = arraycoord + this.getCoord()[i].getLongitude() + "," + this.getCoord()[i].getLatitude() + "," + this.getCoord()[i].getAltitude() + " ";
            }

            line.coordinates = arraycoord;
            line.altitudeMode = this.altitudeMode;

            placemark.Item1 = line;
            return placemark;
        }
    }
}
