/*
 * Links each effect pack, its two emitter objects and its UI toggle to an EnergyType by array
 * position, and switches those objects on and off through properties. Awake builds the lookup
 * lists before any Start runs, so they are ready for calls made from other scripts' Start. The
 * per-energy properties each activate one pack, the Emitter properties switch the A and B emitter
 * sets, and MorpheusShape swaps a mesh to match a dropdown index.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class EnergyController : MonoBehaviour {
	
	public GameObject[] energyPack;
	
	public GameObject[] energyEmitterA;
	public GameObject[] energyEmitterB;
	
	public Toggle[] toggleEnergy;
	
	public MeshFilter meshFilterMorpheus;
	public Mesh[] meshesMorpheus;
	public Dropdown dropdownMorpheusType;
	
	/// <summary>
	/// Keyed by EnergyType, where index i of each inspector array becomes key (EnergyType)i.
	/// Looking up a key that was never added throws KeyNotFoundException.
	/// </summary>
	private SortedList<EnergyType, GameObject> _sortedEnergyPack;
	private SortedList<EnergyType, GameObject> _sortedEnergyEmitterA;
	private SortedList<EnergyType, GameObject> _sortedEnergyEmitterB;
	private SortedList<EnergyType, Toggle> _sortedToggleEnergy;
	
	#region Energy flags
	bool _dreamCatcherEnabled;
	bool _mindFusionEnabled;
	bool _ultronEnabled;
	bool _pureMatterEnabled;
	bool _morpheusEnabled;
	bool _holyInkEnabled;
	bool _haloRingEnabled;
	bool _twoSoulsEnabled;
	bool _gravityGateEnabled;
	bool _galaxyEnabled;
	bool _liquidFlowEnabled;
	bool _auroraEnabled;
	bool _ringFightEnabled;
	#endregion
	
	#region Shape flags
	MorpheusShape _morpheusShape;
	#endregion
	
	#region Emitter flags
	bool _emitterAenabled;
	bool _emitterBenabled;
	#endregion
	
	
	
	void Awake () {
		InitializeArrays();
	}
	
	#region Initialization
	void InitializeArrays () {
		_sortedEnergyPack = new SortedList<EnergyType, GameObject>();
		_sortedEnergyEmitterA = new SortedList<EnergyType, GameObject>();
		_sortedEnergyEmitterB = new SortedList<EnergyType, GameObject>();
		_sortedToggleEnergy = new SortedList<EnergyType, Toggle>();
		
		// The loop runs over energyPack, so the emitter and toggle arrays must be at least as
		// long, or indexing them throws.
		for(int i = 0; i < energyPack.Length; i++) {
			EnergyType type = (EnergyType)i;
			_sortedEnergyPack.Add(type, energyPack[i]);
			_sortedEnergyEmitterA.Add(type, energyEmitterA[i]);
			_sortedEnergyEmitterB.Add(type, energyEmitterB[i]);
			_sortedToggleEnergy.Add(type, toggleEnergy[i]);
		}
	}
	#endregion
	
	/// <summary>
	/// Only activates the chosen pack and turns its toggle on; nothing here switches other packs
	/// off.
	/// </summary>
	public void SetEnergy (EnergyType energyType) {
		_sortedEnergyPack[energyType].SetActive(true);
		_sortedToggleEnergy[energyType].isOn = true;
	}
	
	#region MorpheusShape
	public int MorpheusShape {
		get {
			return (int)_morpheusShape;
		}
		set {
			// The same int is stored as the enum value and used as the index into meshesMorpheus,
			// so it must be in range for that array.
			_morpheusShape = (MorpheusShape)value;
			meshFilterMorpheus.mesh = meshesMorpheus[value];
		}
	}
	public void SetMorpheusShape (int value) {
		// Moves the dropdown first, then applies the shape.
		dropdownMorpheusType.value = value;
		MorpheusShape = value;
	}
	#endregion
	
	
	#region EmitterA
	public bool EmitterAenabled {
		get {
			return _emitterAenabled;
		}
		set {
			_emitterAenabled = value;
			// Index 0 is handled on its own. It stays active while its Hayate component is enabled
			// or disabled and each direct child is shown or hidden (foreach over a Transform
			// visits its children). Every later emitter is switched as a whole.
			for(int i = 1; i < energyEmitterA.Length; i++) {
				energyEmitterA[i].SetActive(value);
			}
			energyEmitterA[0].GetComponent<Hayate>().enabled = value;
			foreach(Transform trans in energyEmitterA[0].transform) {
				trans.gameObject.SetActive(value);
			}
		}
	}
	#endregion
	
	#region EmitterB
	public bool EmitterBenabled {
		get {
			return _emitterBenabled;
		}
		set {
			_emitterBenabled = value;
			for(int i = 0; i < energyEmitterB.Length; i++) {
				energyEmitterB[i].SetActive(value);
			}
			// Besides all the B emitters, this also switches the particle renderer on the first A
			// emitter object.
			energyEmitterA[0].GetComponent<ParticleSystemRenderer>().enabled = value;
		}
	}
	#endregion
	
	#region Energies
	/// <summary>
	/// Each energy property stores its flag and activates or deactivates the pack under the
	/// matching EnergyType key.
	/// </summary>
	public bool DreamCatcherEnabled {
		get {
			return _dreamCatcherEnabled;
		}
		set {
			_dreamCatcherEnabled = value;
			_sortedEnergyPack[EnergyType.DreamCatcher].SetActive(value);
		}
	}

	public bool MindFusionEnabled {
		get {
			return _mindFusionEnabled;
		}
		set {
			_mindFusionEnabled = value;
			_sortedEnergyPack[EnergyType.MindFusion].SetActive(value);
		}
	}

	public bool UltronEnabled {
		get {
			return _ultronEnabled;
		}
		set {
			_ultronEnabled = value;
			_sortedEnergyPack[EnergyType.Ultron].SetActive(value);
		}
	}

	public bool PureMatterEnabled {
		get {
			return _pureMatterEnabled;
		}
		set {
			_pureMatterEnabled = value;
			_sortedEnergyPack[EnergyType.PureMatter].SetActive(value);
		}
	}

	public bool MorpheusEnabled {
		get {
			return _morpheusEnabled;
		}
		set {
			_morpheusEnabled = value;
			_sortedEnergyPack[EnergyType.Morpheus].SetActive(value);
		}
	}

	public bool HolyInkEnabled {
		get {
			return _holyInkEnabled;
		}
		set {
			_holyInkEnabled = value;
			_sortedEnergyPack[EnergyType.HolyInk].SetActive(value);
		}
	}

	public bool HaloRingEnabled {
		get {
			return _haloRingEnabled;
		}
		set {
			_haloRingEnabled = value;
			_sortedEnergyPack[EnergyType.HaloRing].SetActive(value);
		}
	}

	public bool TwoSoulsEnabled {
		get {
			return _twoSoulsEnabled;
		}
		set {
			_twoSoulsEnabled = value;
			_sortedEnergyPack[EnergyType.TwoSouls].SetActive(value);
		}
	}

	public bool GravityGateEnabled {
		get {
			return _gravityGateEnabled;
		}
		set {
			_gravityGateEnabled = value;
			_sortedEnergyPack[EnergyType.GravityGate].SetActive(value);
		}
	}

	public bool GalaxyEnabled {
		get {
			return _galaxyEnabled;
		}
		set {
			_galaxyEnabled = value;
			_sortedEnergyPack[EnergyType.Galaxy].SetActive(value);
		}
	}

	public bool LiquidFlowEnabled {
		get {
			return _liquidFlowEnabled;
		}
		set {
			_liquidFlowEnabled = value;
			_sortedEnergyPack[EnergyType.LiquidFlow].SetActive(value);
		}
	}

	public bool AuroraEnabled {
		get {
			return _auroraEnabled;
		}
		set {
			_auroraEnabled = value;
			_sortedEnergyPack[EnergyType.Aurora].SetActive(value);
		}
	}

	public bool RingFightEnabled {
		get {
			return _ringFightEnabled;
		}
		set {
			_ringFightEnabled = value;
			_sortedEnergyPack[EnergyType.RingFight].SetActive(value);
		}
	}
	#endregion
	
	
} //EnergyController
