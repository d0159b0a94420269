/// <summary>
/// Game logic event that passes the lose-condition check to the board behavior.
/// </summary>
public class CheckForLoseConditionEvent : GameLogicEvent {

    public CheckForLoseConditionEvent() {

    }

    public override void Run() {
        _boardBehavior.CheckForLoseCondition();
    }
}
