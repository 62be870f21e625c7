/*
 * Character kinds for actors, with Random as the zero value.
 */
using System;

public enum Actors
{
	Random,
	Tucker,
	Hipster,
	Banker,
	Bandit,
	Policeman,
	Dealer,
	Homeless,
	Worker
}
