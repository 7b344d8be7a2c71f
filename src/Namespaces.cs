// Namespaces that some files import and never use.
namespace ShootGame.Datas.Equip { }
namespace Lib { }
namespace Assets.Scripts.App.Code { }
namespace Assets.Scripts.Framework.Audio { }
