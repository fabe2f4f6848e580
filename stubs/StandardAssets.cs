// Stand-in for Unity's Standard Assets characters: the project only looks them up, removes and
// disables them, so they are empty behaviours.
public class AICharacterControl : UnityEngine.MonoBehaviour { }

public class ThirdPersonCharacter : UnityEngine.MonoBehaviour { }
