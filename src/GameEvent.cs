/*
 * Base for queued game events: subclasses implement Run, and the constructor caches the
 * GameController object's board and battle components, the board's transform grid and, in the
 * tutorial only, the tutorial board component.
 */
using UnityEngine;

public abstract class GameEvent
{
  protected GameObject _gameController;

  protected BoardBehavior _boardBehavior;
  protected Transform[,] _mainBoard;

  protected BattleController _battleController;

  protected TutBoardBehavior _tutBoardBehavior;

  public abstract void Run();

  //Constructor
  public GameEvent()
  {
    this._gameController = GameObject.FindGameObjectWithTag("GameController");
    this._boardBehavior = this._gameController.GetComponent<BoardBehavior>();
    this._battleController = this._gameController.GetComponent<BattleController>();

    this._mainBoard = this._boardBehavior.mainBoard;

    if (StaticVariables.currentLevel == LevelSelectionScript.Levels.Tutorial)
    {
      // Stays null outside the tutorial; subclasses test it for null to tell whether the tutorial
      // is running.
      this._tutBoardBehavior = this._gameController.GetComponent<TutBoardBehavior>();
    }
  }
}
