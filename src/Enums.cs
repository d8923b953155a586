public enum UIMode { Undefined, Planets, Misc, Spacecraft, Rockets, FreeFlight }

public enum BodyType { Star, Planet, Moon, Asteroid, Comet, Info }

// Simulated seconds per real second.
public enum SimSpeed { Realtime = 1, Hour = 3600, Day = 86400, Week = 604800 }
