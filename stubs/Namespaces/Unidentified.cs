// Stand-in for the unidentified code behind namespaces the game only imports: the namespaces alone.
// Nothing in src uses a type from them; they are probably leftovers of removed or renamed code.

namespace CJ.Run { internal static class NamespacePlaceholder { } }

namespace Com.Scorpio.MobileSlot.Model.Slot { internal static class NamespacePlaceholder { } }

namespace Com.Scorpion.MobileSlot.Client.Data { internal static class NamespacePlaceholder { } }

namespace Com.Scorpion.MobileSlot.Client.TaskExecutor { internal static class NamespacePlaceholder { } }

namespace Com.Valtalio.Utility { internal static class NamespacePlaceholder { } }

namespace ConstantsCommon { internal static class NamespacePlaceholder { } }

namespace Game.Utils { internal static class NamespacePlaceholder { } }

namespace GameLogicCommunicationOnly.Constants { internal static class NamespacePlaceholder { } }

namespace GameLogicCommunicationOnly.Constants.Sounds { internal static class NamespacePlaceholder { } }

namespace Gameplay.HUD.CoinStore { internal static class NamespacePlaceholder { } }

namespace GoEase { internal static class NamespacePlaceholder { } }

namespace JsonParsing { internal static class NamespacePlaceholder { } }

namespace MelriRia.Store { internal static class NamespacePlaceholder { } }

namespace MideLio.Utils { internal static class NamespacePlaceholder { } }

namespace SimpleCoroutines { internal static class NamespacePlaceholder { } }

namespace UnitySlots { internal static class NamespacePlaceholder { } }

namespace Valvitra.Analytics { internal static class NamespacePlaceholder { } }

namespace com.TelteDex.PurchaseValidation { internal static class NamespacePlaceholder { } }

namespace com.evbero.VFXAndAnimations { internal static class NamespacePlaceholder { } }
