/*
 * Enumerations shared by the game for scoring, difficulty, team colours, control, screen layout,
 * spawning, piece length, AI role and scene; Spawner.GetTeamType maps numbers to TeamType by hand,
 * not in declared order.
 */
using UnityEngine;

public enum PointSystem{
	gradualHit,
	instantHit
	}
public enum DifficultyMode{
	newbie,
	normal,
	lunatic
}
public enum TeamType{
red,
blue,
	cyan,
yellow,
black,
redOrange,
bluePurple
}
public enum ControlType{
	single,
	dual,
	oppDual
}
public enum LockState{
	unlocked,
	locked
}
public enum ScreenStyle{
left,
	right,
	both
}
public enum SpawnType{
same,
	mixed,
	normal
}
public enum PieceType{
	isShort,
	isLong
}
public enum AiType{
	enemy,
	colorSwitch,
	currency
}
public enum CurrentScene{
mainMenu,
	difficultySelection,
	levelSelection,
	inGame,
	dead
	}
