// Stand-ins for the two store assets the scripts use, which can't be had here: EVP's VehicleManager
// (the bus's driving physics) and SWS's splineMove (a passenger walking a path; only its enabled flag is used).
using UnityEngine;

namespace EVP {
	public class VehicleManager : MonoBehaviour {
		public GameObject defaultVehicle;
	}
}

namespace SWS {
	public class splineMove : MonoBehaviour {
	}
}
