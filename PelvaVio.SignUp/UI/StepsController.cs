/*
 * Drives a step-by-step sign-up by showing one SignUpStep control at a time inside a container
 * control. Start shows an introduction step, picked by the sign-up arguments' ShowOffer flag. When
 * the shown step raises its next or previous event, the controller asks that step for the step to
 * show next and renders it. Handlers are detached from the old step before the container is
 * cleared and attached to the new one.
 */
using System;
using System.Windows.Forms;
using PelvaVio.SignUp.UI.SignUpSteps;
using PelvaVio.Client.BusinessObjects;

namespace PelvaVio.SignUp.UI
{
    class StepsController
    {
        #region private variables
        private SignUpStep _currentStep;
        private Control _container;
        private ISignup _signUpArgs;
        #endregion

        #region private properties
        /// <summary>
        /// Builds a new step on each read, so ShowOffer is checked at the moment Start runs.
        /// </summary>
        private SignUpStep StartStep
        {
            get
            {
                if (_signUpArgs.ShowOffer)
                {
                    return new Client.SignUp.UI.SignUpStepPanels.SignUpIntrodutionShowOffer(_signUpArgs);
                }
                else
                {
                    return new SignUpIntroductionISV(_signUpArgs);
                }
            }
        }
        
        private SignUpStep CurrentStep
        {
            get
            {
                return _currentStep;
            }
            set
            {
                _currentStep = value;
            }
        }
        #endregion

        #region public methods
        public StepsController(Control container, ISignup signUpArgs)
        {
            _container = container;
            _signUpArgs = signUpArgs;
        }
        #endregion
        
        #region public methods
        public void Start()
        {
            Render(StartStep);
        }
        #endregion

        #region private methods

        /// <summary>
        /// Unbinding must happen before _currentStep is replaced, because after that the old step
        /// can no longer be reached to detach from. Without it, an earlier step would still trigger
        /// navigation. A null step gets no handlers bound.
        /// </summary>
        private void Render(SignUpStep step)
        {
            UnbindCurrentHandlers();
            _container.Controls.Clear();
            
            _currentStep = step;
            _container.Controls.Add(_currentStep);

            BindCurrentHandlers();
        }

        private void BindCurrentHandlers()
        {
            if (_currentStep != null)
            {
                _currentStep.OnRenderNext += this._currentStep_OnRenderNext;
                _currentStep.OnRenderPrevious += this._currentStep_OnRenderPrevious;
            }
        }

        void _currentStep_OnRenderPrevious(object sender, EventArgs e)
        {
            this.Render(_currentStep.GetPreviousStep());
        }

        private void _currentStep_OnRenderNext(object sender, EventArgs e)
        {
            // The step to show is asked for while _currentStep is still the one that raised the
            // event.
            SignUpStep step = _currentStep.GetNextStep();

            Render(step);
        }

        private void UnbindCurrentHandlers()
        {
            if (_currentStep != null)
            {
                if (_currentStep.OnRenderNext != null)
                {
                    _currentStep.OnRenderNext -= this._currentStep_OnRenderNext;
                }

                if (_currentStep.OnRenderPrevious != null)
                {
                    _currentStep.OnRenderPrevious -= this._currentStep_OnRenderPrevious;
                }
            }
        }

        #endregion
    }
}
