// Namespaces that files import but that hold nothing this game uses.
namespace Assets.Script.Common { }
namespace ExcelConfig { }
namespace GameConfig { }
namespace GameDataEditor { }
namespace GameLib.Audio { }
namespace GameLib.UILib { }
namespace IREvent { }
namespace League { }
namespace Stores { }
