/*
 * Hosts a 3D workshop model under a dummy root and drives it from a production line state.
 * InitModelView instantiates the model, keeps its Animator and looks up four icon Images under
 * FX/Canvas. Update3DBGInfo then sets one icon's sprite and fires one animator trigger, and it
 * does nothing until InitModelView has run. Clear3DModel destroys the model and returns to the
 * uninitialized state. The isShip flag chooses the Large triggers and Long images over the Small
 * triggers and regular images.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ProduceThreeDBGUIController : UIControllerBase
    {
        /// <summary>
        /// Gates Update3DBGInfo. InitModelView sets it even when the asset is null; Clear3DModel
        /// clears it.
        /// </summary>
        private bool m_inited = false;
        /// <summary>
        /// These four images are taken from the instantiated model, not bound; they are null until
        /// then and after Clear3DModel.
        /// </summary>
        public Image ItemNormalIconImage;
        public Image ItemProducingIconImage;
        public Image ShipNormalIconImage;
        public Image ShipProducingIconImage;
        [AutoBind("./WorkshopViewDummyRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ModelViewRoot;

        public Animator ModelAnimator;

        public void InitModelView(GameObject asset)
        {
            // A null asset leaves the Animator and images unset, yet the view is still marked
            // initialized.
            if (asset != null)
            {
                GameObject newGo = UnityEngine.Object.Instantiate(asset);
                newGo.transform.SetParent(ModelViewRoot.transform, false);
                // The Animator must sit on the model's root, since Clear3DModel destroys its
                // GameObject to remove the model.
                ModelAnimator =  newGo.GetComponent<Animator>();
                Transform fxRoot = newGo.transform.Find("FX");
                // The images are read only when both an FX child and its Canvas child exist;
                // otherwise they keep their previous values.
                if (fxRoot != null)
                {
                    Transform canvasTrans = fxRoot.Find("Canvas");
                    if (canvasTrans != null)
                    {
                        ItemNormalIconImage = canvasTrans.Find("IconImage").GetComponent<Image>();
                        ItemProducingIconImage = canvasTrans.Find("IconImage_Manufacturing").GetComponent<Image>();
                        ShipNormalIconImage = canvasTrans.Find("IconImageLong").GetComponent<Image>();
                        ShipProducingIconImage = canvasTrans.Find("IconImageLong_Manufacturing").GetComponent<Image>();
                    } 
                } 
            }
            m_inited = true;
        }

        /// <summary>
        /// Example: state Producing with isShip true puts the sprite on ShipProducingIconImage and
        /// fires "Large_Manufacturing".
        /// </summary>
        public void Update3DBGInfo(ProduceLineState state, Sprite sprite,bool isShip)
        {
            if (m_inited)
            {
                SetItemSprite(state, sprite, isShip);
                // Runs even when the sprite is null, so the animation follows the state without an
                // icon change.
                SetAnimationState(state, isShip);
            }   
        }

        private void SetAnimationState(ProduceLineState state,bool isShip)
        {
            // A state not listed here fires no trigger.
            switch (state)
            {
                case ProduceLineState.Normal:
                    ModelAnimator.SetTrigger(isShip ? "Large_Empty" : "Small_Empty");
                    break;
                case ProduceLineState.PutIn:
                    ModelAnimator.SetTrigger(isShip ? "Large_Load" : "Small_Load");
                    break;
                case ProduceLineState.Producing:
                    ModelAnimator.SetTrigger(isShip ? "Large_Manufacturing" : "Small_Manufacturing");
                    break;
                case ProduceLineState.ProduceComplete:
                    ModelAnimator.SetTrigger(isShip ? "Large_Done" : "Small_Done");
                    break;
            } 
        }

        /// <summary>
        /// Destroys nothing when no model was loaded; it resets m_inited, so updates after
        /// clearing are ignored until InitModelView runs again.
        /// </summary>
        public void Clear3DModel()
        {
            if (ModelAnimator != null)
            {
                // This removes the whole instantiated model, because the Animator was taken from
                // its root object.
                MonoBehaviour.Destroy(ModelAnimator.gameObject);
                ItemNormalIconImage = null;
                ItemProducingIconImage = null;
                ShipNormalIconImage = null;
                ShipProducingIconImage = null;
                ModelAnimator = null; 
            }
            m_inited = false;
        }

        private void SetItemSprite(ProduceLineState state,Sprite sprite, bool isShip)
        {
            // A null sprite leaves the current icon as it is.
            if (sprite == null)
            {
                return;
            }
            // Producing and ProduceComplete share the manufacturing images; every other state uses
            // the normal ones.
            if (state == ProduceLineState.Producing || state == ProduceLineState.ProduceComplete)
            {
                if (isShip)
                {
                    ShipProducingIconImage.sprite = sprite;
                }
                else
                {
                    ItemProducingIconImage.sprite = sprite;
                }
            }
            else
            {
                if (isShip)
                {
                    ShipNormalIconImage.sprite = sprite;
                }
                else
                {
                    ItemNormalIconImage.sprite = sprite;
                }
            }
        } 
    }

}
