// Stand-in for engine namespaces that the project's files import but use nothing from.
namespace Uno.Accessibility { }
namespace Uno.IO { }
namespace Uno.UX { }
namespace Uno.Diagnostics { }
namespace Uno.Compiler.ExportTargetInterop { }
namespace Uno.Scenes.Geometries { }
namespace Uno.Scenes.Gizmo { }
namespace Uno.Scenes.ShadingModes { }
namespace Uno.Scenes.Pipelines { }
