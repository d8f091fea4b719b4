// DOTween (outside code): the scripts import these namespaces and use none of their members, so the
// namespaces are only declared.
namespace DG.Tweening { }
namespace DG.Tweening.Core { }
namespace DG.Tweening.Plugins.Options { }
