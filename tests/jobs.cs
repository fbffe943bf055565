/*
 * Each test drives the program through engine and then reads the scene, the static fields of game
 * and PlayerPrefs. Menu restarts the program at level 0 and returns its setup script. Board does
 * the same, clicks the given menu buttons, then Playbtn, and returns the game script from the
 * level that Play builds. Played snapshots the clips an object's AudioSource recorded; with no
 * Main loop running, nothing clears them between actions.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job of shared/JOBS.md, each starting the program as the example does. The engine's state
// is static, so they all stand in this one class and run one at a time.
public class jobs {

	static setup Menu() {
		engine.Begin();
		return GameObject.Find("setup").GetComponent<setup>();
	}

	static game Board(params string[] clicks) {
		Menu();
		foreach (string c in clicks)
			engine.Act(c);
		// The Playbtn frame queues level 1, and Frame builds it and runs one more frame within the
		// same Act.
		engine.Act("Playbtn");
		return GameObject.Find("game").GetComponent<game>();
	}

	static AudioClip[] Played(Component c) {
		return c.GetComponent<AudioSource>().played.ToArray();
	}

	[Fact]
	public void MenuShowsTheDefaultOptions() {
		setup s = Menu();
		Assert.Equal(new[] { "empty", "computer", "computer", "person" }, new[] { s.redtext, s.yellowtext, s.greentext, s.bluetext }.Select(t => t.text));
		Assert.Equal(new[] { s.psprites[0], s.psprites[2], s.psprites[2], s.psprites[1] }, new[] { s.redimg, s.yellowimg, s.greenimg, s.blueimg }.Select(i => i.sprite));
	}

	[Fact]
	public void ArrowsStepTheirSeatAndWrap() {
		setup s = Menu();
		// The last item is the pstatus index each seat shows at start, the defaults checked just
		// above.
		var seats = new[] { ("red", s.redtext, s.redimg, 0), ("yellow", s.yellowtext, s.yellowimg, 2), ("green", s.greentext, s.greenimg, 2), ("blue", s.bluetext, s.blueimg, 1) };
		foreach ((string seat, Text text, Image img, int start) in seats) {
			// Left, right, right: red wraps 0-1 to 2, yellow and green wrap 2+1 to 0.
			foreach ((string arrow, int option) in new[] { ("lbtn", (start + 2) % 3), ("rbtn", start), ("rbtn", (start + 1) % 3) }) {
				engine.Act(seat + arrow);
				Assert.Equal(s.pstatus[option], text.text);
				Assert.Equal(s.psprites[option], img.sprite);
			}
		}
		// Four seats with three clicks each make twelve navSound plays on setup's own AudioSource.
		Assert.Equal(Enumerable.Repeat(s.navSound, 12), Played(s));
	}

	[Theory]
	[InlineData("redrbtn", 1)]
	[InlineData("", 2)]
	[InlineData("yellowrbtn", 3)]
	[InlineData("yellowrbtn greenrbtn", 4)]
	public void PlayGivesTheFirstTurnToTheFirstPlayingSeat(string clicks, int turn) {
		// RemoveEmptyEntries turns "" into no clicks. By default red is empty and yellow is the
		// computer, so turn 2. "yellowrbtn" makes yellow empty, so turn 3.
		Board(clicks.Split(' ', StringSplitOptions.RemoveEmptyEntries));
		Assert.Equal(turn, game.turn);
		Assert.Equal(1, PlayerPrefs.GetInt("ad"));
	}

	[Fact]
	public void PlayWithEverySeatEmptyLoadsNothing() {
		setup s = Menu();
		foreach (string c in new[] { "yellowrbtn", "greenrbtn", "bluelbtn", "Playbtn" })
			engine.Act(c);
		Assert.Null(GameObject.Find("game"));
		// Bluelbtn steps blue from person to empty; each of the four clicks, Playbtn included, is
		// expected to leave a sound.
		Assert.Equal(4, Played(s).Length);
		Assert.Equal(0, PlayerPrefs.GetInt("ad"));
	}

	[Fact]
	public void EscapeInTheMenuQuits() {
		Menu();
		engine.Act("Escape");
		Assert.True(Application.quit);
	}

	[Fact]
	public void BoardGivesEachPlayingSeatFourPiecesAtItsBase() {
		// Red is empty by default, so seat 1 gets no pieces, and the reload has dropped setup.
		Board();
		Assert.Null(GameObject.Find("setup"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("P1"));
		game g = Board("redrbtn");
		// Index 0 is unused; the values are pstatus indexes: red person, yellow and green
		// computer, blue person.
		Assert.Equal(new[] { 0, 1, 2, 2, 1 }, g.players);
		string[][] bases = { g.p1base, g.p2base, g.p3base, g.p4base };
		for (int seat = 1; seat <= 4; seat++) {
			GameObject[] pieces = GameObject.FindGameObjectsWithTag("P" + seat);
			Assert.Equal(new[] { 1, 2, 3, 4 }, pieces.Select(p => p.GetComponent<piece1>().baseField));
			// Skip(1) drops the unused index 0 of the base names. Pieces come back in creation
			// order, matching base fields 1 to 4.
			Assert.Equal(bases[seat - 1].Skip(1).Select(b => GameObject.Find(b).transform.position), pieces.Select(p => p.transform.position));
		}
		Assert.Equal(3, game.throwNo);
	}

	[Fact]
	public void MarkerStandsAtTheCornerOfTheSeatWhoseTurnItIs() {
		Board();
		Transform marker = GameObject.Find("selection").transform;
		Vector3[] corners = { new Vector3(27f, 1.45f, 27f), new Vector3(27f, 1.45f, -27f), new Vector3(-27f, 1.45f, -27f), new Vector3(-27f, 1.45f, 27f) };
		for (int seat = 1; seat <= 4; seat++) {
			game.turn = seat;
			// Setting the turn directly needs a frame so that Update moves the marker.
			engine.Frame();
			Assert.Equal(corners[seat - 1], marker.position);
		}
	}

	[Fact]
	public void ChangeModeKeepsTheSeatOnASixElsePassesTheTurn() {
		game g = Board("redrbtn", "greenrbtn"); // seats 1 and 4 a person, 2 the computer, 3 empty
		CPU cpu = GameObject.Find("CPU").GetComponent<CPU>();
		void Move(int dice, int turn, int throws, int ad) {
			// Both flags start set, so the assert below shows that ChangeMode cleared them.
			cpu.isThrow = cpu.isSelect = true;
			game.diceNo = dice;
			g.ChangeMode();
			Assert.Equal((turn, throws, ad), (game.turn, game.throwNo, PlayerPrefs.GetInt("ad")));
			Assert.False(cpu.isThrow || cpu.isSelect);
		}
		// Play set the flag to 1, so it is cleared to see ChangeMode set it again.
		PlayerPrefs.SetInt("ad", 0);
		Move(6, 1, 1, 0);
		Move(3, 2, 3, 0);
		// With one seat 4 piece in play, seat 4 is expected to get one throw instead of three.
		GameObject.FindGameObjectsWithTag("P4")[0].GetComponent<piece1>().pMode = 1;
		// Each passed turn adds one, so the next four moves bring the counter to 14, 15, 16 and
		// 17.
		g.adturn = 13;
		Move(2, 4, 1, 0); // skips the empty seat 3
		Move(5, 1, 3, 0); // 4 wraps to 1; the counter, 15, is below 16
		Move(1, 2, 3, 0); // counter 16, but seat 2 is the computer
		Move(4, 4, 1, 1); // counter 17 before a person: the flag is set and the counter restarts
		Assert.Equal(0, g.adturn);
	}

	[Fact]
	public void FirstSeatWithItsHomeFieldsFullWinsOnceThenMainMenu() {
		game g = Board();
		// With no winner no button takes the click, so GUI.click stays set and Act returns false.
		Assert.False(engine.Act("mainmenu"));
		// Index 0 is unused; seat 2, for example, fills f[11] to f[14].
		int[] home = { 0, 53, 11, 25, 39 };
		// Seats fill from 4 down to 1, so each check also has a later seat that qualifies.
		for (int seat = 4; seat >= 1; seat--) {
			for (int i = 0; i < 4; i++)
				game.f[home[seat] + i] = seat;
			// Cleared so the next frame looks for a winner again.
			game.winner = 0;
			engine.Frame();
			Assert.Equal(seat, game.winner);
		}
		// A frame with the winner still set adds no fifth win sound.
		engine.Frame();
		Assert.Equal(Enumerable.Repeat(g.winSound, 4), Played(g));
		// Twice the stub's default 800 by 550, so the expected GUI scale is (2, 2, 1).
		Screen.width = 1600;
		Screen.height = 1100;
		Assert.True(engine.Act("mainmenu"));
		Assert.Equal(new Vector3(2, 2, 1), GUI.matrix.scale);
		Assert.Null(GameObject.Find("game"));
		Assert.NotNull(GameObject.Find("setup"));
	}

	[Fact]
	public void PauseDialogShowsHidesLeavesAndQuits() {
		game g = Board();
		GameObject dialog = g.BtnDialog.gameObject;
		Assert.False(dialog.activeSelf);
		engine.Act("Backbtn");
		Assert.True(dialog.activeSelf);
		engine.Act("Resumbtn");
		Assert.False(dialog.activeSelf);
		engine.Act("MainMenubtn");
		Assert.Null(GameObject.Find("game"));
		// Yellow is the computer by default, so its pieces existed; the reload removed them.
		Assert.Empty(GameObject.FindGameObjectsWithTag("P2"));
		Assert.NotNull(GameObject.Find("setup"));
		engine.Act("Playbtn");
		engine.Act("quitbtn");
		Assert.True(Application.quit);
	}

	[Fact]
	public void MoveSoundAndDiceSoundPlayTheirClips() {
		game g = Board();
		engine.Act("MoveSound");
		engine.Act("DiceSound");
		Assert.Equal(new[] { g.pieceSound, g.diceSound }, Played(g));
	}
}
