/*
 * Declares two empty types: a plain PaymentAssets class and a PaymentsScript MonoBehaviour with no
 * members.
 */
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.screens.screen;
using Assets.Main.TicTacToeGlow.src.app.ui;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Main.TicTacToeGlow.src.game.ai;
using Assets.Stores.Purchasing.Scripts;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.payments
{
    public class PaymentAssets
    {
       
    }

    public class PaymentsScript : MonoBehaviour
    {      
      
    }
}
