/*
 * Store targets are grouped in blocks of a hundred per platform family, with variants numbered
 * inside each block; Unknown is zero, the default, and Custom is one.
 */
namespace LORDAVIO.Settings.API {
  public enum TargetAppstore {
    Unknown,
    Custom = 1,
    AppStore = 100,
    AppStoreTV = 110,
    AppStoreMac = 120,
    GooglePlay = 200,
    AmazonAppstore = 220,
    AndroidOther = 290,
    WindowsStore = 300,
    OculusMobile = 400,
    SteamPC = 500,
    SteamMac = 510,
    PCOther = 530,
    MacOther = 580,
    WebGeneric = 600,
    FacebookGameroom = 800,
    FacebookWeb = 810,
  }
}
