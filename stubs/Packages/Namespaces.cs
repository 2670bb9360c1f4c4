// Stand-in for DOTween and VacuumShaders: the game only names their namespaces in using lines, so each
// namespace holds just an empty marker type (a namespace with no type would not exist for `using`).
namespace DG.Tweening { internal static class NamespaceMarker { } }
namespace VacuumShaders { internal static class NamespaceMarker { } }
namespace VacuumShaders.WireframeShader.Demos { internal static class NamespaceMarker { } }
