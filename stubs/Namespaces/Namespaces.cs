// Stand-in for namespaces of outside code that src names only in using directives (nothing in them is used); a
// namespace exists in metadata only with a type in it, hence one internal marker each.
namespace GameDataEditor { internal static class NamespaceMarker { } }
namespace Sfs2X.Entities.Data { internal static class NamespaceMarker { } }
namespace DigitalRubyShared { internal static class NamespaceMarker { } }
namespace DTValidator.Internal { internal static class NamespaceMarker { } }
namespace NotifyStud.MBridge { internal static class NamespaceMarker { } }
namespace Stores { internal static class NamespaceMarker { } }
namespace prog.devtools.io { internal static class NamespaceMarker { } }
namespace SampleClassLibrary { internal static class NamespaceMarker { } }
namespace Group.ZKW { internal static class NamespaceMarker { } }
namespace AssemblyCSharp { internal static class NamespaceMarker { } }
namespace Utils { internal static class NamespaceMarker { } }
namespace LostPolygon.Examples.Tanks { internal static class NamespaceMarker { } }
namespace Strange.Examples.Signals.Game.View { internal static class NamespaceMarker { } }
namespace Main.Sudoku.Scripts { internal static class NamespaceMarker { } }
namespace Main.src.app.screens.popup.purchasePopups { internal static class NamespaceMarker { } }
namespace Assets.Stores.Purchasing.Scripts { internal static class NamespaceMarker { } }
