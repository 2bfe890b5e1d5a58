/*
 * Keeps a count of active dice, clamped between 1 and the number of WaitingDice, by enabling the
 * first that many behaviours and disabling the rest.
 */
using UnityEngine;
using Assets.Scripts.EventClasses;

public class WaitingDiceController : MonoBehaviour {

	public WaitingDiceBehavior[] WaitingDice;

	public int Dice { get; private set; }
	public ValueEvent OnValueChanged = new ValueEvent();

	void Awake(){
		Dice = 1;
	}

	public void ActivateDice(int amount) {
		if (amount > WaitingDice.Length)
			amount = WaitingDice.Length;

		if (amount < 1)
			amount = 1;

		for (int i = 0; i < WaitingDice.Length; i++) {
			bool enable = i < amount;
			WaitingDice[i].enabled = enable;
		}

		// Listeners run before Dice is updated, so they get the new count as argument while Dice
		// still holds the old one.
		OnValueChanged.Invoke(amount);

		Dice = amount;
	}

	public void AddDice() {
		ActivateDice(Dice+1);
	}

	public void RemoveDice() {
		ActivateDice(Dice-1);
	}
}
