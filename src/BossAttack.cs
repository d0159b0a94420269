/*
 * Boss enemy attack that, in SetupAttack, picks either a dead-block attack (eight random blocks
 * turned into dead blocks) or a clearing attack over a 3x3 square or a full row, then carries it
 * out in DoAttack. It keeps counts of both kinds so that dead-block attacks stay near 70% of all
 * attacks. The chosen cells go into the static posnList shared through EnemyAttackBehavior, and
 * warning decals are attached right away. SetupAttack must run before DoAttack, because
 * isDeadBlockAttack picks the branch. Both attack coroutines end by queuing downward and sideward
 * gravity events so the board settles.
 */
using UnityEngine;
using System.Collections;

public class BossAttack : EnemyAttackBehavior
{
    /// <summary>
    /// Running counts of each attack kind; GetTargetNumber uses their ratio to bias the next
    /// choice.
    /// </summary>
    private int numDeadAttacks;
    private int numOtherAttacks;
    private float currentPercentage;
    /// <summary>
    /// Set by SetupAttack and read by DoAttack, so the two must be called in that order.
    /// </summary>
    private bool isDeadBlockAttack;

    /// <summary>
    /// Share of dead-block attacks that the bias steers toward.
    /// </summary>
    private readonly float targetPercentage = 0.7f;

    protected override void Start()
    {
        // Base Start clears the shared posnList and warning list and finds the board before the
        // counters are used.
        base.Start();

        numDeadAttacks = 0;
        numOtherAttacks = 0;
        currentPercentage = 0;
    }
    // Just a boss class doing setup of attack
    public override IEnumerator DoAttack()
    {
        if(isDeadBlockAttack)
        {
            // DoAttack only launches the chosen coroutine and ends at once, so a caller waiting on
            // DoAttack does not wait for the attack itself to finish.
            StartCoroutine(DoDeadBlockAttack());
        }
        else
        {
            StartCoroutine(DoRegularAttack());
        }

        yield break;
    }

    public override void SetupAttack()
    {
        int targetNumber = GetTargetNumber();

        // Integer Random.Range excludes the max, so roll is 1 to 99; the dead-block branch wins
        // when roll is at most targetNumber.
        int roll = Random.Range(1, 100);

        if (roll <= targetNumber)
        {
            // do dead block attack
            isDeadBlockAttack = true;
            SetupDeadBlockAttack();
            numDeadAttacks++;            
        }
        else
        {
            isDeadBlockAttack = false;
            numOtherAttacks++;                  // do a clear block attack

            // A second roll splits clearing attacks about evenly between the square and the row.
            roll = Random.Range(1, 100);

            if (roll <= 50)
            {
                SetupSquareAttack();

            }
            else
            {
                SetupRowAttack();

            }
            Debug.Log(roll);
        }
    }

    private int GetTargetNumber()
    {
        int dividend;

        // Avoids dividing by zero before the first attack; with no attacks yet the current share
        // counts as 0.
        if (numOtherAttacks + numDeadAttacks == 0)
        {
            dividend = 1;
        }
        else {
            dividend = numDeadAttacks + numOtherAttacks;
        }

        currentPercentage = 1.0f * numDeadAttacks / dividend;

        // Pushes the chance against the current share by one fifth of the gap. Example: with no
        // attacks yet, 0.7/5 + 0.7 = 0.84, so about 84 of 99 rolls pick dead blocks; after one
        // dead attack and no others the share is 1.0, giving -0.3/5 + 0.7 = 0.64, about 64.
        float ratio = (targetPercentage - currentPercentage) / 5.0f + targetPercentage;
        // The cast truncates toward zero, so the percentage is rounded down.
        int targetNumber = (int)(ratio * 100);

        return targetNumber;
    }

    private void SetupDeadBlockAttack()
    {
        int count = 0;
        int totalCleared = 8; // Distinct number of blocks effected
        float chance = .1f;

        // Sweeps the whole board again and again, giving each cell a 10% chance per pass, until
        // eight distinct cells are picked. The Contains check stops duplicates, so the board needs
        // at least eight cells not already in posnList, or the loop never ends.
        while (count < totalCleared)
        {
            for (int i = 0; i < boardBehavior.boardWidth; i++)
            {
                for (int j = 0; j < boardBehavior.boardHeight; j++)
                {
                    float roll = Random.Range(0.0f, 1.0f);
                    if (roll <= chance && count < totalCleared && !posnList.Contains(new Vector2(i, j)))
                    {
                        count++;
                        posnList.Add(new Vector2(i, j));
                    }
                }
            }
        }
        count = 0;

        // Warning decals go over every picked cell as soon as the attack is set up.
        StartCoroutine(AttachEnemyWarning());
    }

    private void SetupRowAttack()
    {
        bool emptyRowOK = true; //Configurable on whether or not an empty row is ok

        //FUNCTIONALITY - Get random row
        int posn = Random.Range(0, boardBehavior.boardHeight);

        //FUNCTIONALITY - Get new non empty row if empty row not ok. Helper does this.
        if (!emptyRowOK)
        {
            bool found = false;
            do
            {
                posn = Random.Range(0, boardBehavior.boardHeight);
                for (int i = 0; i < boardBehavior.boardWidth; i++)
                {
                    if (boardBehavior.mainBoard[i, posn] != null)
                    {
                        found = true;
                        break;
                    }
                }
            } while (!found);
        }

        //FUNCTIONALITY - Add blocks in row to a list
        for (int i = 0; i < boardBehavior.boardWidth; i++)
        {
            // Every cell of the row is added, empty or not; the attack coroutine skips empty
            // cells.
            posnList.Add(new Vector2(i, posn));
        }

        //EFFECT - Add blocks to blocksInDangerList, and add particle effects to it
        StartCoroutine(AttachEnemyWarning());
    }

    private void SetupSquareAttack()
    {
        int squareSize = 3;

        //FUNCTIONALITY
        int initialPointX = Mathf.RoundToInt(Random.Range(0, squareSize));   //Bottom left square is random for one
        int initialPointY = Mathf.RoundToInt(Random.Range(0, squareSize));

        // Integer Random.Range gives a start of 0 to 2, so the 3x3 square spans columns and rows 0
        // to 4 and needs a board at least 5 by 5.
        for (int i = initialPointX; i < initialPointX + squareSize; i++)
        {
            for (int j = initialPointY; j < initialPointY + squareSize; j++)
            {
                posnList.Add(new Vector2(i, j));
            }
        }

        //EFFECT - Add blocks to blocksInDangerList, and add particle effects to it
        StartCoroutine(AttachEnemyWarning());
    }

    private IEnumerator DoDeadBlockAttack()
    {
        // Skips empty cells and blocks that are already dead, so repeated cells and earlier dead
        // blocks are left alone.
        foreach (Vector2 posn in posnList)
        {
            Transform t = boardBehavior.mainBoard[(int)posn.x, (int)posn.y];

            if (t == null)
            {
                continue;
            }
            else if (t.gameObject.GetComponent<DeadBlockBehavior>() != null)
            {
                continue;
            }
            else
            {
                StartCoroutine(DeadifyBlock(t.gameObject));
                // Grid cell to world position: index times blockScale plus the board offset.
                Vector3 effectPos = new Vector3(posn.x * GamePlayGUIPlacement.blockScale + BoardBehavior.blockXOffset, posn.y * GamePlayGUIPlacement.blockScale + BoardBehavior.blockYOffset, -4.5f);
                StartCoroutine(MyPoolManager.PlayBlockEffect(effectPos, "enemyAttackEffect"));
            }
        }

        //EFFECT - Wait for prefab stuff to play, also play sounds
        yield return new WaitForSeconds(0.6f);
        // The 0.6 second wait matches the length of DeadifyBlock's shake, so these sounds play as
        // blocks turn dead.
        GlobalQueue.Enqueue(new SoundEvent("EnemyAttackFX"), GlobalQueue.soundQueue);
        GlobalQueue.Enqueue(new SoundEvent("EnemyBuzzAttackFX"), GlobalQueue.soundQueue);
        //DEATH - Wait for blocks to fall
        yield return new WaitForSeconds(0.5f);

        // Gravity events are queued after a further 0.5 seconds so blocks fall into any emptied
        // space.
        GlobalQueue.Enqueue(new DownwardGravityEvent(), GlobalQueue.gravityQueue);
        GlobalQueue.Enqueue(new SidewardGravityEvent(), GlobalQueue.gravityQueue);
    }

    private IEnumerator DoRegularAttack()
    {
        // Waits until match clearing from the last move has ended before touching the board.
        while (GameLogicEvent.isClearingMatches)
        {
            yield return null;
        } //Wait for blocks to never be cleared after a move

        GlobalQueue.Enqueue(new SoundEvent("EnemyAboutToAttackFX"), GlobalQueue.soundQueue); //Sound effect does not need to be accurately timed at all

        //DEATH - Destroy the blocks first
        foreach (Vector2 posn in posnList)
        {
            Transform t = boardBehavior.mainBoard[(int)posn.x, (int)posn.y];

            if (t == null)
            {
                continue;
            }
            // Each block runs its own destroy coroutine; this loop does not wait for it to finish.
            StartCoroutine(t.gameObject.GetComponent<TopLevelBlock>().RunDestroyRoutine());
            Vector3 effectPos = new Vector3(posn.x * GamePlayGUIPlacement.blockScale + BoardBehavior.blockXOffset, posn.y * GamePlayGUIPlacement.blockScale + BoardBehavior.blockYOffset, -2.8f);
            StartCoroutine(MyPoolManager.PlayBlockEffect(effectPos, "enemyAttackEffect"));
        }

        //DEATH - Spawn block destroy effect
        foreach (Vector2 posn in posnList)
        {
            // The second pass places an explosion only where the cell still holds a block at the
            // moment this pass runs.
            if (boardBehavior.mainBoard[(int)posn.x, (int)posn.y] == null)
            {
                continue;
            }
            Vector3 destroyEffectPos = new Vector3(posn.x * GamePlayGUIPlacement.blockScale + BoardBehavior.blockXOffset, posn.y * GamePlayGUIPlacement.blockScale + BoardBehavior.blockYOffset, 0);
            StartCoroutine(MyPoolManager.PlayBlockEffect(destroyEffectPos, "blockClearExplosionEffect"));
        }

        //EFFECT - Wait for prefab stuff to play, also play sounds
        yield return new WaitForSeconds(0.6f);
        GlobalQueue.Enqueue(new SoundEvent("EnemyAttackFX"), GlobalQueue.soundQueue);
        GlobalQueue.Enqueue(new SoundEvent("EnemyBuzzAttackFX"), GlobalQueue.soundQueue);
        //DEATH - Wait for blocks to fall
        yield return new WaitForSeconds(0.5f);

        GlobalQueue.Enqueue(new DownwardGravityEvent(), GlobalQueue.gravityQueue);

        GlobalQueue.Enqueue(new SidewardGravityEvent(), GlobalQueue.gravityQueue);
    }

    private IEnumerator DeadifyBlock(GameObject block)
    {
        // Guards against turning a dead block dead twice.
        if (block.GetComponent<DeadBlockBehavior>() != null)
        {
            Debug.Log("Tried to deadify block that already is dead");
            yield break;
        }

        GlobalQueue.Enqueue(new SoundEvent("BlockClearFX"), GlobalQueue.soundQueue);

        // Board position and starting world position are saved before shaking, so the dead block
        // goes to the unshaken spot.
        Vector2 blockPosn = block.GetComponent<TopLevelBlock>().boardPosn;
        Vector3 blockTransPosn = block.transform.position;
        float startX = blockTransPosn.x;
        float startY = blockTransPosn.y;

        float startZ = blockTransPosn.z;
        float clippingFactor = .2f;
        float intensity = .05f;

        float timer = Time.time;

        // Shakes for 0.6 seconds, one random step per frame.
        while (Time.time - timer <= 0.6f)
        {
            float newX = Random.Range(-1.0f * intensity, intensity);
            float newY = Random.Range(-1.0f * intensity, intensity);
            float newZ = Random.Range(-1.0f * intensity, intensity);

            // Unity's overloaded null check is true once this component is destroyed, so the shake
            // stops instead of running on for a destroyed attack.
            if (this == null)
            {
                yield break;
            }

            float currX = block.transform.position.x;
            float currY = block.transform.position.y;
            float currZ = block.transform.position.z;

            // A step is dropped on x or y if it would move the block more than 0.2 from its start;
            // on z it is dropped if it would go above the start or more than 0.2 below it.
            if (newX + currX > startX + clippingFactor)
            {
                newX = 0;
            }
            if (newX + currX < startX - clippingFactor)
            {
                newX = 0;
            }
            if (newY + currY > startY + clippingFactor)
            {
                newY = 0;
            }
            if (newY + currY < startY - clippingFactor)
            {
                newY = 0;
            }

            if (newZ + currZ > startZ)
            {
                newZ = 0;
            }
            if (newZ + currZ < startZ - clippingFactor)
            {
                newZ = 0;
            }

            Vector3 newPos = new Vector3(newX, newY, newZ);
            block.transform.position = block.transform.position + newPos;
            // Jitter grows each frame; after 60 frames intensity is about 0.11.
            intensity += 0.001f;
            yield return null;
        }

        if (this == null)
        {
            yield break;
        }

        // The shaken cube goes back to the pool, and a pooled dead block takes its place.
        MyPoolManager.Despawn(block, "cube");

        //DEATH - Spawn a dead block in its place
        GameObject deadBlock = MyPoolManager.Spawn("deadBlock");
        DeadBlockBehavior deadBlockBehavior = deadBlock.AddComponent<DeadBlockBehavior>();
        deadBlockBehavior.parent = boardBehavior.gameObject;
        deadBlockBehavior.boardPosn = blockPosn;
        deadBlockBehavior.col = StaticVariables.BlockColor.Dead;
        deadBlock.transform.position = blockTransPosn;
        // Writing the dead block into mainBoard makes later checks see it, such as the dead-block
        // skip in DoDeadBlockAttack.
        boardBehavior.mainBoard[(int)blockPosn.x, (int)blockPosn.y] = deadBlock.transform;
    }
}
