// Stand-in for the AR SDK: src/ only names its namespaces, so they hold nothing of use.
namespace iarSDK { class Namespace { } }
namespace iarSDK.iOS { class Namespace { } }
