/*
 * Event that hands board match checking to the board behavior; constructing one empties the shared
 * static match list.
 */
using System.Collections.Generic;

public class CheckBoardMatchEvent : GameLogicEvent {
    internal static List<List<TopLevelBlock>> clearMatchList = new List<List<TopLevelBlock>>();

    public CheckBoardMatchEvent() {
        clearMatchList = new List<List<TopLevelBlock>>();
    }

    public override void Run() {
        _boardBehavior.CheckBoardMatchEventRun();
	}
}
