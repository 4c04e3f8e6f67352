// Stand-in for the Hayate particle asset, not the asset: a component that can be switched on and off.
public class Hayate : UnityEngine.Behaviour {
}
