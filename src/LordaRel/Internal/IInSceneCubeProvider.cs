/*
 * Lets several back ends place ad cubes in a scene behind one contract: callers test CanCreate,
 * call Create, and receive the cube's GameObject with each lifecycle or error event through one
 * callback, then pass that instance to Refresh, Pause and Release.
 */
namespace LordaRel.Internal {
  internal enum CubeEventType {
    CubeReady,
    Expand,
    Close,
    RewardCompleted,
    Destroy,
    Error = 100,
    ErrorNoFill
  }

  public enum CubeExpandMode {
    UserInteraction,
    AutoExpand
  }

  interface IInSceneCubeProvider {
    bool CanCreate(InSceneAdCube sceneCubeReference);
    void Create(InSceneAdCube sceneCubeReference, System.Action<UnityEngine.GameObject, CubeEventType> eventCallbacks);
    void Refresh(InSceneAdCube sceneCubeReference, UnityEngine.GameObject cubeInstance);
    void Pause(InSceneAdCube sceneCubeReference, UnityEngine.GameObject cubeInstance, bool pause);
    void Release(InSceneAdCube sceneCubeReference, UnityEngine.GameObject cubeInstance);
    string GetProviderName();
  }
}
