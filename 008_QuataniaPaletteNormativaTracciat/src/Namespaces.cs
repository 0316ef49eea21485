// Namespaces this part only names in using directives; no type of theirs is used.
namespace CDSettingsIO.Panel { }
namespace CollapsibleProjPanel { }
namespace GenericForms { }
namespace Quatania.CDGeomMgd.PiattforBisMgd { }
namespace Quatania.CDGeomMgd.Elementi { }
namespace Quatania.CDGeomMgd.Transizioni_0810Mgd { }
namespace Quatania.CDGeomMgd.Normativa.PiattaforInterfaces { }
