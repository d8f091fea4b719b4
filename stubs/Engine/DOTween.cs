// DOTween (outside code): the scripts import these namespaces and use none of their members, so the
// namespaces are only declared (another assembly sees a namespace only through a type in it).
namespace DG.Tweening { internal static class DOTween { } }
namespace DG.Tweening.Core { internal static class DOTweenCore { } }
namespace DG.Tweening.Plugins.Options { internal static class DOTweenOptions { } }
