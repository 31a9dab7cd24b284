using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A path of moves from a start step, where each step links to the previous steps
/// and keeps the total cost of the path so far.
/// </summary>
/// <typeparam name="TNode">Data structure will be stored in the path nodes.</typeparam>
/// <remarks>
/// To create a brand new path, use the constructor with the start node. A path cannot be
/// changed once made, but a new, longer path can be made from it with <see cref="AddStep"/>.
/// <example>
///     NavPath&lt;Vector2&gt; pth = new NavPath&lt;Vector2&gt;(new Vector2(4.5f, 7.9f));
///     pth = pth.AddStep(new Vector2(6.0f, 5.3f), 3);
/// </example>
/// </remarks>
public sealed class NavPath<TNode> : IEnumerable<TNode>
{
	public TNode LastStep { get; private set; }

	public NavPath<TNode> PreviousSteps { get; private set; }

	public double TotalCost { get; private set; }

	private NavPath(TNode lastStep, NavPath<TNode> previousSteps, double totalCost)
	{
		this.LastStep = lastStep;
		this.PreviousSteps = previousSteps;
		this.TotalCost = totalCost;
	}

	public NavPath(TNode start) : this(start, null, 0d)
	{
	}

	/// <summary>
	/// Returns a new, longer path and leaves this one unchanged, so several branches can share the
	/// same earlier steps.
	/// </summary>
	public NavPath<TNode> AddStep(TNode step, double stepCost)
	{
		return new NavPath<TNode>(step, this, this.TotalCost + stepCost);
	}

	/// <summary>
	/// Yields steps from the last back to the start.
	/// </summary>
	public IEnumerator<TNode> GetEnumerator()
	{
		NavPath<TNode> p = this;
		while (p != null)
		{
			yield return p.LastStep;
			p = p.PreviousSteps;
		}
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return this.GetEnumerator();
	}
}
