// Stand-in for namespaces the scripts import but use nothing from (DOTween's DG.Tweening, Easy Save's ES2Types, ForceFieldData, MBS, XMLExtension, SimpleJSON); a namespace needs one type to exist.
namespace DG.Tweening { static class Placeholder { } }
namespace ES2Types { static class Placeholder { } }
namespace ForceFieldData { static class Placeholder { } }
namespace MBS { static class Placeholder { } }
namespace XMLExtension { static class Placeholder { } }
namespace SimpleJSON { static class Placeholder { } }
