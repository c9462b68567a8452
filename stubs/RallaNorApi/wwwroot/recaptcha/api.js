// Stand-in for Google reCAPTCHA v2's browser script (explicit render), served by the backend stand-in:
// grecaptcha.render draws an "I'm not a robot" checkbox; ticking it fetches a one-use token from this
// stand-in and hands it to the callback; api/captcha/verify accepts each token once.
(() => {
    const origin = new URL(document.currentScript.src).origin;
    const checkboxes = [];

    window.grecaptcha = {
        ready: callback => callback(),

        render(container, parameters) {
            if (!parameters?.sitekey) {
                throw new Error('Missing required parameters: sitekey');
            }
            const checkbox = document.createElement('input');
            checkbox.type = 'checkbox';
            checkbox.className = 'recaptcha-checkbox';
            checkbox.addEventListener('change', async () => {
                if (!checkbox.checked) return;
                checkbox.disabled = true;
                const response = await fetch(origin + '/recaptcha/token', { method: 'POST' });
                parameters.callback(await response.json());
            });
            const label = document.createElement('label');
            label.append(checkbox, " I'm not a robot");
            const element = typeof container === 'string' ? document.getElementById(container) : container;
            element.replaceChildren(label);
            return checkboxes.push(checkbox) - 1;
        },

        reset(widgetId) {
            (widgetId === undefined ? checkboxes : [checkboxes[widgetId]]).forEach(checkbox => {
                checkbox.checked = false;
                checkbox.disabled = false;
            });
        }
    };
})();
