/*
 * Stands in for the payment manager on PC: purchases go through a fake store dialog loaded from
 * Resources, a restore reports an empty list, and the price table is "{}". Instance creates a
 * GameObject on demand, and Awake keeps the first copy across scene loads while destroying any
 * later one. Products live in the shared dictionary of GameworkPaymentMgr, which AddProducts fills
 * and BuyProduct reads. BuyConsumable stores the caller's delegates and BuyProduct hands the
 * matching one to the dialog before clearing all three, so each purchase must bring its own
 * options.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.norriria.gameworks
{
    [DisallowMultipleComponent]
    public class GameworkPaymentPCStubMgr : MonoBehaviour, IStoreCallback, IPaymentMgr
    {
        private static GameworkPaymentPCStubMgr s_instance;
        public static GameworkPaymentPCStubMgr Instance
        {
            get
            {
                if (s_instance == null)
                {
                    GameObject go = new GameObject("GameworkPaymentAndroidMgr");
                    // AddComponent runs Awake at once, which stores the new component in
                    // s_instance, so later reads return it instead of making another object.
                    return go.AddComponent<GameworkPaymentPCStubMgr>();
                }
                else
                {
                    return s_instance;
                }
            }
        }
        /// <summary>
        /// Reading this creates the instance if none exists; it reads true once Init has run.
        /// </summary>
        public static bool Initialized { get { return Instance.m_bInitialized; } }
        /// <summary>
        /// Set only by Init, so it stays true for the life of this component.
        /// </summary>
        private bool m_bInitialized = false;


        Action<string> onPriceTableGet;
        /// <summary>
        /// Held from BuyConsumable until BuyProduct has passed them on; both branches of BuyProduct
        /// reset them to null.
        /// </summary>
        Action<IPaymentCallbackMsg> consumableDelegate;
        Action<IPaymentCallbackMsg> nonconsumableDelegate;
        Action<IPaymentCallbackMsg> failDelegate;
        Action<string[]> restoreDelegate;

        void Awake()
        {
            if (s_instance != null)
            {
                // A second copy destroys its whole GameObject, not just the component, so the
                // first instance stays the one in s_instance.
                Destroy(gameObject);
                return;
            }
            else
            {
                s_instance = this;
                // Keeps the manager, and any dialog parented under it, alive across scene loads.
                DontDestroyOnLoad(gameObject);
            }
        }

        void OnEnable()
        {
            if (s_instance == null)
            {
                s_instance = this;
            }
            if (m_bInitialized)
            {

            }
            else
            {

            }
        }


        void OnDestroy()
        {
            // Only the registered instance clears s_instance, so destroying a rejected duplicate
            // leaves the live one reachable.
            if (s_instance != this)
                return;
            s_instance = null;
            if (m_bInitialized)
            {
            }
            else
            {

            }
        }

        void Update()
        {
            if (m_bInitialized)
            {
            }
            else
            {

            }
        }

        System.Action onInitAction;
        /// <summary>
        /// These string callbacks do nothing here; purchase results come from the fake dialog
        /// instead.
        /// </summary>
        public void OnProcessPurchaseCallback( string callback )
        {
        }


        public void OnPurchaseFailedCallback( string callback )
        {
        }

        public void OnRestoreCallback( string callback )
        {
        }

        public void OnRequestPurchaseCallback( string callback )
        {
        }

        public void OnPriceGetCallback( string callback )
        {
        }
        public void Init(Action onInitCallback)
        {
            // A repeat call returns before storing or invoking the callback.
            if(m_bInitialized)
            {
                return;
            }
            m_bInitialized = true;
            onInitAction = onInitCallback;
            Debug.LogWarning("GameworkPaymentPCStubMgr::Init()");
            if (onInitAction != null)
            {
                onInitAction.Invoke();
            }
        }

        /// <summary>
        /// 增加一个商品
        /// </summary>
        /// <param name="product"></param>
        public void AddProducts(GameStoreProduct product)
        {
            // A duplicate ID is ignored, so the first product added under an ID stays in the
            // dictionary.
            if (!SingletonMono<GameworkPaymentMgr>.Instance.ProductDictionary.ContainsKey(product.ProductID))
            {
                Debug.Log("[GameworkPaymentPCStubMgr]add product " + product.ProductID);
                SingletonMono<GameworkPaymentMgr>.Instance.ProductDictionary.Add(product.ProductID, product);
            }
        }

        public void SetEnvironment()
        {
        }


        public void BuyConsumable(GameStorePurchaserOptions options)
        {
            // Overwrites any delegates left from an earlier call.
            consumableDelegate = options.consumableDelegate;
            nonconsumableDelegate = options.nonconsumableDelegate;
            failDelegate = options.failDelegate;
            BuyProduct(options.product);
        }
        void BuyProduct(string curProductID)
        {

            if (GetProductDictionary().ContainsKey(curProductID))
            {
                Debug.Log("product found :" + curProductID);
                // The Consumable flag picks which success delegate the dialog gets, and
                // failDelegate goes with both; if that delegate is null, no dialog opens and no
                // callback fires.
                if (GetProductDictionary()[curProductID].Consumable)
                {
                    if (consumableDelegate != null)
                    {
                        Debug.Log("consumableDelegate found :" + curProductID);
                        FakeStoreDialog prefabholder2 = UnityEngine.Object.Instantiate(Resources.Load<FakeStoreDialog>("UI/_Gameworks_FakeStoreDialog"));
                        // Parenting under this object keeps the dialog alive across scene loads
                        // along with the manager.
                        prefabholder2.gameObject.transform.SetParent(gameObject.transform);
                        prefabholder2.ButItem(curProductID, consumableDelegate, failDelegate);
                    }

                }
                else
                {
                    if (nonconsumableDelegate != null)
                    {
                        Debug.Log("nonconsumableDelegate found :" + curProductID);
                        FakeStoreDialog prefabholder = UnityEngine.Object.Instantiate(Resources.Load<FakeStoreDialog>("UI/_Gameworks_FakeStoreDialog"));
                        prefabholder.gameObject.transform.SetParent(gameObject.transform);
                        prefabholder.ButItem(curProductID, nonconsumableDelegate, failDelegate);
                    }

                }
            }
            else
            {
                // An unknown ID fails at once: the alert is only logged, and failDelegate receives
                // a PaymentCallbackMsg holding this text.
                string failMsg = "product not found" ;
                ShowSystemAlert("错误", "暂时无法购买指定的商品");
                if (failDelegate != null)
                {
                    failDelegate.Invoke(new PaymentCallbackMsg(failMsg));
                }

                consumableDelegate = null;
                nonconsumableDelegate = null;
                failDelegate = null;
                return;
            }

            // The dialog already holds its own references, so clearing the fields does not change
            // the callbacks of a dialog that is open.
            consumableDelegate = null;
            nonconsumableDelegate = null;
            failDelegate = null;
        }


        public void RestorePurchases(Action<string[]> p)
        {
            restoreDelegate = null;
            Debug.LogWarning("RestorePurchasesore ");
            restoreDelegate = p;
            // The empty list is reported before this method returns; a null p throws here.
            restoreDelegate.Invoke((new string[] { }));
        }

        /// <summary>
        /// 获得价格表
        /// </summary>
        /// <param name="onPriceTableGetcallback"></param>
        public void GetPriceTable(Action<string> onPriceTableGetcallback)
        {
            // The empty JSON object is passed back at once, before the method returns.
            onPriceTableGetcallback.Invoke("{}");
        }

        /// <summary>
        /// 在日志中输出提示。
        /// </summary>
        /// <param name="title">视窗的标题。</param>
        /// <param name="desc">视窗的描述。</param>
        public void ShowSystemAlert(string title, string desc)
        {
            Debug.Log(title + ":" + desc);
        }
        /// <summary>
        /// Logs the requested payment sandbox setting.
        /// </summary>
        /// <param name="actived"></param>
        public void EnablePaymentSandbox(bool actived)
        {
            Debug.LogFormat("Sandbox enabled :{0}", actived);
        }
        public Dictionary<string, GameStoreProduct> GetProductDictionary()
        {
            // This is the same dictionary AddProducts fills, so products must be added before they
            // can be bought.
            return SingletonMono<GameworkPaymentMgr>.Instance.ProductDictionary;
        }
    }
}
