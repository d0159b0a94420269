/*
 * Abstract base for game logic events, holding static flags shared by every subclass.
 */
using UnityEngine;

public abstract class GameLogicEvent : GameEvent {
    internal static bool isDoingGameLogic = false;
    internal static bool isClearingMatches;

    protected GameLogicEvent() {
    }

    public abstract override void Run();
}
