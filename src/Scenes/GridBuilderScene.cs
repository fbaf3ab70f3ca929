using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// The formation grid tool over the pitch (22 by 32, the game scene's): a top-down camera, the mat
/// that takes right clicks, the draggable players (three for the Attack grid, four for the Defence grid) and the
/// ball holder, and its buttons.
/// </summary>
public static class GridBuilderScene
{
	public static void Build(GridBuilder.GridType type)
	{
		GameObject cam = Layout.Path("Main Camera");
		cam.tag = "MainCamera";
		Camera camera = cam.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 17f;
		cam.transform.position = new Vector3(0f, 30f, 0f);
		cam.transform.rotation = Quaternion.Euler(90f, 0f, 0f);

		Layout.Add<MouseClickDetectionOnMat>("Mat").transform.localScale = new Vector3(22f, 0.1f, 32f);
		Layout.Add<BoxCollider>("Mat");

		GridBuilder gb = Layout.Path("GridBuilder").AddComponent<GridBuilder>();
		gb.gridType = type;
		gb.formation = TeamFormation.F22;
		gb.bottomLeftCorner = Layout.Path("GridBuilder/bottomLeftCorner").transform;
		gb.bottomLeftCorner.position = new Vector3(-11f, 0f, -16f);
		gb.topRightCorner = Layout.Path("GridBuilder/topRightCorner").transform;
		gb.topRightCorner.position = new Vector3(11f, 0f, 16f);
		gb.gridElement = Layout.Path("GridBuilder/gridElement");
		gb.players = new Transform[type == GridBuilder.GridType.Attack ? 3 : 4];
		for(int i = 0; i < gb.players.Length; i++)
		{
			gb.players[i] = Layout.Add<MouseMoveScript>("Players/Player" + (i + 1)).transform;
			Layout.Add<BoxCollider>("Players/Player" + (i + 1));
		}
		gb.playerWithBall = Layout.Add<MouseMoveScript>("Players/PlayerWithBall").transform;
		Layout.Add<BoxCollider>("Players/PlayerWithBall");

		Layout.Add<Canvas>("Canvas");
		gb.title = Layout.Add<Text>("Canvas/title");
		gb.msg = Layout.Add<Text>("Canvas/msg");
		UnityAction[] actions = {gb.AddData, gb.Save, gb.Next, gb.Previous, gb.PickPrevious, gb.Refresh, gb.ChangeFormation};
		foreach(UnityAction a in actions)
		{
			Layout.Add<Button>("Canvas/" + a.Method.Name).onClick.AddListener(a);
		}
	}
}
