/*
 * Defines the vocabulary and contract for writing a sectioned XML log. Three enums classify each
 * entry by section, operation and category, and ILogXML opens a section, writes elements and
 * closes it. Each enum member carries a Description attribute string that can be read back through
 * System.ComponentModel reflection.
 */
namespace CustomMigrator
{
    public enum LogSection
    {
        [System.ComponentModel.Description("DESC_Profile")]
        Profile,
        [System.ComponentModel.Description("DESC_CUI")]
        CUI,
        [System.ComponentModel.Description("DESC_MNS")]
        MNS,
        [System.ComponentModel.Description("DESC_Image")]
        Image,
        [System.ComponentModel.Description("DESC_LineFile")]
        LineFile,
        [System.ComponentModel.Description("DESC_UserLineFile")]
        UserLineFile,
        [System.ComponentModel.Description("DESC_HatchFile")]
        HatchFile,
        [System.ComponentModel.Description("DESC_UserHatchFile")]
        UserHatchFile,
        [System.ComponentModel.Description("DESC_PgpFile")]
        PgpFile,
        [System.ComponentModel.Description("DESC_General")]
        General
    }

    public enum LogOperation
    {
        [System.ComponentModel.Description("DESC_Registry")]
        Registry,
        [System.ComponentModel.Description("DESC_File")]
        File,
        [System.ComponentModel.Description("DESC_Message")]
        Message
    }

    public enum LogCategory
    {
        [System.ComponentModel.Description("DESC_Error")]
        Error,
        [System.ComponentModel.Description("DESC_GeneralInfo")]
        GeneralInfo,
        [System.ComponentModel.Description("DESC_SummaryInfo")]
        SummaryInfo,
        [System.ComponentModel.Description("DESC_FileCopy")]
        FileCopy,
        [System.ComponentModel.Description("DESC_DataMigrated")]
        DataMigrated,
        [System.ComponentModel.Description("DESC_ProfileMigrated")]
        ProfileMigrated,
        [System.ComponentModel.Description("DESC_DetailInfo")]
        DetailInfo
    }

    public interface ILogXML
    {
        /// <summary>
        /// Takes the section to open, while LogXMLEndSection takes none, so callers pair each start
        /// with an end and the implementer has to track which section is open.
        /// </summary>
        void LogXMLStartSection(LogSection section);
        void LogXMLEndSection();
        /// <summary>
        /// Writes one entry, tagged with the kind of action that produced it and its
        /// classification, plus free text.
        /// </summary>
        void LogXMLElement(LogOperation operation, LogCategory category, string message);
    }
}
