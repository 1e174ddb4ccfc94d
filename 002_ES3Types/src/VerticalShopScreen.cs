/*
 * Adds no members to ShopScreenBase and serves only as its own component type.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class VerticalShopScreen : ShopScreenBase
{
}
