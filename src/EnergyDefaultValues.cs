/*
 * At Start, enables the default energy and applies the default Morpheus shape through the
 * controller's Set methods, which also update the matching toggle and dropdown.
 */
using UnityEngine;

public class EnergyDefaultValues : MonoBehaviour {
	
	public EnergyController energyController;
	
	public EnergyType energyType;
	public MorpheusShape morpheusShape;
	
	void Start () {
		energyController.SetEnergy(energyType);
		energyController.SetMorpheusShape((int) morpheusShape);
	}
}
