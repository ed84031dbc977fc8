/*
 * Controls sweat particle emission: the rate starts at startEmissionRate, rises by
 * emissionIncrements on each IncreaseTheHeat call and returns to the start value on
 * CoolThatShitDown. Every change is written to each particle system in the list. With
 * particlesEnabled off, the systems are deactivated at wake and both calls do nothing.
 */
using UnityEngine;

public class SweatManager : MonoBehaviour 
{
	public ParticleSystem[] sweatParticles;
	public float startEmissionRate;
	private float _currentEmission;

	public float emissionIncrements = 0.25f;
	public bool particlesEnabled = true;
	
	void Awake()
	{
		_currentEmission = startEmissionRate;
		UpdateEmissionRate();

		if(particlesEnabled == false)
		{
			foreach(ParticleSystem ps in sweatParticles)
				ps.gameObject.SetActive(false);
		}
	}

	public void CoolThatShitDown()
	{
		if(particlesEnabled == false)
			return;
		
		_currentEmission = startEmissionRate;
		UpdateEmissionRate();
	}

	public void IncreaseTheHeat()
	{
		if(particlesEnabled == false)
			return;
		
		// Example: a start rate of 1 becomes 1.75 after three calls with the default 0.25 step.
		_currentEmission += emissionIncrements;
		UpdateEmissionRate();
	}

	private void UpdateEmissionRate()
	{
		foreach(ParticleSystem ps in sweatParticles)
		{
			ps.emissionRate = _currentEmission;
		}
	}
}
