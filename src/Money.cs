using UnityEngine;

/// <summary>
/// The stream's money, read by the door wall through MoneyStorage.
/// </summary>
public interface Money
{
    int Value { get; }
}
