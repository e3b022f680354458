/*
 * Registers itself as the game's bot on Awake, then plays by swapping a random combo-capable
 * source.
 */
using UnityEngine;

public class BotManager : MonoBehaviour {

    void Awake()
    {
        Game.Manager.Bot = this;
    }

    public void Play()
    {
        Game.Manager.source = Game.Manager.CapableForCombo[Random.Range(0, Game.Manager.CapableForCombo.Count)];

        Game.Manager.Swap(Game.Manager.source.swapPotention);
    }

}
