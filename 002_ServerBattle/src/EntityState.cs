using Util;

/// <summary>
/// An actor's state seen as an entity on the map: MOVE is the actor's RUN state.
/// </summary>
public static class EntityState
{
    public const CharacterState MOVE = CharacterState.RUN;
}
