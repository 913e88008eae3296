/*
 * App update states, from Unknown as the zero default through UpdateRequired.
 */
namespace LORDAVIO.AppUpdates.API {
  public enum UpdateStatus {
    Unknown,
    LatestVersion,
    UpdateAvailable,
    UpdateRequired
  }
}
