/*
 * Attack that picks totalDead distinct random cells, eight unless set before Start, and turns the
 * blocks there into dead blocks instead of clearing them. SetupAttack fills the shared posnList
 * and places warning decals. DoAttack shakes each live block for 0.6 seconds, swaps it for a
 * pooled dead block written into the board, then queues gravity events. Unlike the base DoAttack,
 * it does not wait for match clearing to finish.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DeadRandomBlocks : EnemyAttackBehavior
{
    internal int totalDead; //Total number of blocks Dead
    private int count;
    private readonly float chance = 0.1f;

    protected override void Start()
    {
        base.Start();

        count = 0;
        // A value set before Start is kept; zero falls back to eight.
        if (totalDead == 0)
        {
            totalDead = 8;
        }
    }

    public override void SetupAttack()
    {
        // Repeated full-board passes give each cell a 10% chance until totalDead distinct cells
        // are picked. The Contains check blocks duplicates, so the board needs at least totalDead
        // cells not already in posnList, or this never ends.
        while (count < totalDead)
        {
            for (int i = 0; i < boardBehavior.boardWidth; i++)
            {
                for (int j = 0; j < boardBehavior.boardHeight; j++)
                {
                    float roll = Random.Range(0.0f, 1.0f);
                    if (roll <= chance && count < totalDead && !posnList.Contains(new Vector2(i, j)))
                    {
                        count++;
                        posnList.Add(new Vector2(i, j));
                    }
                }
            }
        }
        // count is a field, so it is reset for the next SetupAttack.
        count = 0;

        StartCoroutine(AttachEnemyWarning());
    }

    public override IEnumerator DoAttack()
    {
        //DEATH - Turn the blocks into dead blocks
        foreach (Vector2 posn in posnList)
        {
            // Empty cells and already-dead blocks are skipped.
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
        // These sounds follow the 0.6 second wait, which matches the length of DeadifyBlock's
        // shake.
        GlobalQueue.Enqueue(new SoundEvent("EnemyAttackFX"), GlobalQueue.soundQueue);
        GlobalQueue.Enqueue(new SoundEvent("EnemyBuzzAttackFX"), GlobalQueue.soundQueue);
        //DEATH - Wait for blocks to fall
        yield return new WaitForSeconds(0.5f);

        // After another 0.5 seconds gravity is queued so the blocks settle.
        GlobalQueue.Enqueue(new DownwardGravityEvent(), GlobalQueue.gravityQueue);
        GlobalQueue.Enqueue(new SidewardGravityEvent(), GlobalQueue.gravityQueue);	
    }

    private IEnumerator DeadifyBlock(GameObject block)
    {
        if (block.GetComponent<DeadBlockBehavior>() != null)
        {
            Debug.Log("Tried to deadify block that already is dead");
            yield break;
        }

        GlobalQueue.Enqueue(new SoundEvent("BlockClearFX"), GlobalQueue.soundQueue);

        // Positions are saved before shaking, so the dead block lands on the unshaken spot and the
        // same board cell.
        Vector2 blockPosn = block.GetComponent<TopLevelBlock>().boardPosn;
        Vector3 blockTransPosn = block.transform.position;
        float startX = blockTransPosn.x;
        float startY = blockTransPosn.y;

        float startZ = blockTransPosn.z;
        float clippingFactor = .2f;
        float intensity = .05f;

        float timer = Time.time;

        while (Time.time - timer <= 0.6f)
        {
            float newX = Random.Range(-1.0f * intensity, intensity);
            float newY = Random.Range(-1.0f * intensity, intensity);
            float newZ = Random.Range(-1.0f * intensity, intensity);

            // Unity's null check is true once this component is destroyed, which ends the shake
            // early.
            if (this == null)
            {
                yield break;
            }

            float currX = block.transform.position.x;
            float currY = block.transform.position.y;
            float currZ = block.transform.position.z;

            // A step is dropped on x or y if it would go more than 0.2 from the start, and on z if
            // it would rise above the start or fall more than 0.2 below it.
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
            // Jitter grows from 0.05 by 0.001 per frame.
            intensity += 0.001f;
            yield return null;
        }

        if (this == null)
        {
            yield break;
        }

        // The cube returns to the pool, and a pooled dead block with the Dead color replaces it in
        // mainBoard.
        MyPoolManager.Despawn(block, "cube");

        //DEATH - Spawn a dead block in its place
        GameObject deadBlock = MyPoolManager.Spawn("deadBlock");
        DeadBlockBehavior deadBlockBehavior = deadBlock.AddComponent<DeadBlockBehavior>();
        deadBlockBehavior.parent = boardBehavior.gameObject;
        deadBlockBehavior.boardPosn = blockPosn;
        deadBlockBehavior.col = StaticVariables.BlockColor.Dead;
        deadBlock.transform.position = blockTransPosn;
        boardBehavior.mainBoard[(int)blockPosn.x, (int)blockPosn.y] = deadBlock.transform;
    }

}
