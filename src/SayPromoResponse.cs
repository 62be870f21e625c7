/*
 * Serializable holder whose only field is an array of SayPromoResponseLine entries.
 */
using System;

[Serializable]
class SayPromoResponse
{
    public SayPromoResponseLine[] lines;
}
