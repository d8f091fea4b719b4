// DOTween (outside code): the scripts import these namespaces and use none of their members. A
// namespace with no type in it does not reach another assembly, so each holds one empty type.
namespace DG.Tweening { public static class DOTween { } }
namespace DG.Tweening.Core { public class DOTweenSettings { } }
namespace DG.Tweening.Plugins.Options { public struct NoOptions { } }
