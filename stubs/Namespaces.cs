// Namespaces that the scripts import but never use; declared empty so the imports resolve.
namespace SQLite4Unity3d { }
namespace RVP { }
namespace DG.Tweening { }
namespace Soomla.Store { }
namespace EasyMobile { }
namespace UnityEngine.Advertisements { }
namespace GoogleMobileAds.Api { }
namespace Facebook.Unity { }
namespace deVoid.Utils { }
namespace ProgressBar { }
namespace GooglePlayGames.OurUtils { }
namespace UnityEngine.ParticleSystemJobs { }
namespace UnityEngine.Rendering { }
