using System.Xml.Serialization;

namespace KmlConverter
{
    /**
     * <summary>
     * Child class Point to base class Entity
     * </summary>
     */
    public class pointEntity : baseEntity
    {
        /**
         * <summary> Calls constructor of baseEntity </summary>
         */
        public pointEntity(coord[] arrayOfCoord)
        {
            this.arrayOfCoord = arrayOfCoord;
            this.entityType = "pointEntity";
            this.altitudeMode = altitudeModeEnum.clampToGround;
            // An empty description keeps the prefix checks in createKml working on a non-null
            // string.
            this.desc = "";
        }

        /**
         * <summary> Fill a placemark with a point </summary>
         * <return> Placemark with point. The point is in the longitude, altitude and latitude </return>
         */
        public override FeatureType createKml()
        {
            PlacemarkType placemark = new PlacemarkType();

            placemark.id = "Point_" + this.entityNumber;

            // We have 2 kinds of textobjects, this is blockref identifier to make some styles for it
            if ((this.desc.Length >= KmlConverter.k_blockrefIdf.Length) && (this.desc.Substring(0, KmlConverter.k_blockrefIdf.Length) == KmlConverter.k_blockrefIdf)) 
            {
                placemark.name = "Block_" + this.entityNumber;
                placemark.description = this.desc.Substring(KmlConverter.k_blockrefIdf.Length);
                // This points to the StyleMap that KmlConverter built under "kh" + styleName.
                placemark.styleUrl = "#kh" + this.styleName; 
            }
            //This is a normal text
            else if ((this.desc.Length >= KmlConverter.k_textIdf.Length) && (this.desc.Substring(0, KmlConverter.k_textIdf.Length) == KmlConverter.k_textIdf))
            {
                // The marker is removed and the rest is used as both name and description, e.g.
                // "<txt>Pump" gives "Pump".
                placemark.name = this.desc.Substring(KmlConverter.k_textIdf.Length);
                placemark.description = this.desc.Substring(KmlConverter.k_textIdf.Length);
            }
            else 
            {
                placemark.name = "Point_" + this.entityNumber;
                       
                placemark.description = this.desc;
            }
            
            placemark.visibility = true;
            placemark.open = false;

            PointType point = new PointType();

            // Only the first coordinate is used; an empty coordinate array throws here.
            point.coordinates = this.getCoord()[0].getLongitude() + "," + this.getCoord()[0].getLatitude() + "," + this.getCoord()[0].getAltitude() + " ";
            point.altitudeMode = this.altitudeMode;

            placemark.Item1 = point;

            return placemark;
        }
    }
}
