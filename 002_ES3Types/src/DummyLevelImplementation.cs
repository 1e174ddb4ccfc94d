/*
 * Concrete level implementation that adds nothing to its base.
 */
using UnityEngine;

public class DummyLevelImplementation : CommonLevelImplementation
{
}
