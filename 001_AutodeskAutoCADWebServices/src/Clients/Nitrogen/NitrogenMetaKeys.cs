/*
 * Holds the string keys for metadata fields such as id, name, parent, owner, created and modified
 * times, hash, allowed ACL, version, file size and MIME type, so callers can share one constant
 * for each key instead of repeating literals.
 */
using System;

namespace Autodesk.AutoCAD.WebServices.Clients.Nitrogen
{
    public static class NitrogenMetaKeys
    {
        public const string Id = "x-ads-id";
        public const string Name = "x-ads-name";
        public const string ParentId = "x-ads-parentid";
        public const string ServiceId = "x-ads-service-id";
        public const string OwnerId = "x-ads-ownerid";
        public const string OwnerName = "x-ads-ownername";
        public const string CreatedTime = "x-ads-createdtime";
        public const string ModifiedTime = "x-ads-modifiedtime";
        public const string Hash = "x-ads-hash";
        public const string AclAllow = "x-ads-acl-allow";
        public const string Version = "x-ads-version";
        public const string FileSize = "x-ads-filesize";
        public const string MimeType = "x-ads-mimetype";
        /// <summary>
        /// Each key above begins with this value.
        /// </summary>
        public const string MetaKeyPrefix = "x-ads-";
    }
}
