/*
 * Builds a canvas holding a ChampionshipTest and a button whose click calls its InputData.
 */
using UnityEngine;
using UnityEngine.UI;

public static class ChampionshipTestScene
{
	public static void Build()
	{
		Layout.Add<Canvas>("Canvas");
		ChampionshipTest test = Layout.Add<ChampionshipTest>("Canvas/ChampionshipTest");
		Layout.Add<Button>("Canvas/InputData").onClick.AddListener(test.InputData);
	}
}
