// Kind of a tutorial way point (WayPoint.type): a spot to run to, to pass from or to shoot from.
public enum WayPointType {
	Move,
	Pass,
	Shoot
}
