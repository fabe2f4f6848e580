/// <summary>
/// Declares the game's shared enums for control input, gizmo shape, bike and car boarding states,
/// attachable props, traffic signals, vehicle occupancy and lane direction.
/// </summary>
public enum ControlMode
{
	simple = 1,
	touch = 2
}

public enum GizmoShape
{
	Cube = 0,
	Sphere = 1
}

public enum PlayerBikeStatus
{
	Idle = 0,
	GettingOn = 1,
	Sit = 2,
	GettingOff = 3
}

public enum PlayerCarStatus
{
	Idle = 0,
	OpenDoor = 1,
	inCar = 2,
	RollDoor = 3,
	Sit = 4,
	OutCar = 5,
	CloseDoor = 6
}

public enum PropType
{
	None = 0,
	Bag01 = 1,
	ExplosiveBelt = 2,
	HatArmy = 3,
	HatBandana = 4,
	HatCap = 5,
	/// <summary>
	/// PropType numbers are explicit and not in declaration order, so members can move but existing
	/// numbers must stay.
	/// </summary>
	HatMummed01 = 16,
	HatRasta = 6,
	HatTopper = 7,
	HatTurban = 17,
	HatWinter = 15,
	MobilePhone = 8,
	Suitcase01 = 9,
	Suitcase02 = 10,
	WeaponAssaultRifle01 = 11,
	WeaponAssaultRifle02 = 12,
	WeaponSniperRifle01 = 13,
	WeaponSniperRifle02 = 14
}

public enum TrafficMode
{
	Go = 1,
	Wait = 2,
	Stop = 3
}

public enum VehicleStatus
{
	EmptyOff = 0,
	EmptyOn = 1,
	AI = 2,
	Player = 3
}

public enum WayMove
{
	Center = 1,
	Right = 2,
	Left = 3
}
