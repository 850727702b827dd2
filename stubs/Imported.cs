// Stand-in for SDK namespaces the scripts import and use nothing from (Google Mobile Ads, Facebook, Boomlagoon JSON,
// Spine examples, PlayFab internals, store and ROGUES plug-ins): empty declarations so that the imports resolve.
namespace ROGUES_NS { }
namespace Stores { }
namespace Facebook.Unity { }
namespace GoogleMobileAds { }
namespace GoogleMobileAds.Api { }
namespace Boomlagoon.JSON { }
namespace Spine.Unity.Examples { }
namespace PlayFab.Internal { }
