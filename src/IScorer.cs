/*
 * Declares a read-write integer score and a read-write float time for implementers.
 */
using UnityEngine;

public interface IScorer
{
	int score { get; set; }
	float time{ get; set; }

}
