// Functions the site's C# calls through IJSRuntime.

window.scrollToTarget = (id) => {
    document.getElementById(id)?.scrollIntoView({ behavior: 'smooth' });
};

window.scrollToTop = () => {
    window.scrollTo({ top: 0, behavior: 'smooth' });
};

window.copyTextToClipboard = (text) => navigator.clipboard.writeText(text);

function observeOnce(element, threshold, onVisible) {
    const observer = new IntersectionObserver((entries) => {
        entries.filter(entry => entry.isIntersecting).forEach(entry => {
            onVisible(entry.target);
            observer.unobserve(entry.target);
        });
    }, { threshold: threshold });
    observer.observe(element);
}

window.createIntersectionObserver = (element, className, threshold) => {
    observeOnce(element, threshold, target => {
        target.classList.add(className);
        target.classList.remove('opacity-hidden');
    });
};

window.createParallaxObserver = (element, threshold) => {
    observeOnce(element, threshold, target => target.classList.add('intersection-fadeIn'));
};

// Carousels: slides are the `.carousel-item[data-slide-index]` elements, the shown one has `carousel-active`.
const carouselIntervals = {};

function carouselSlides(elementId) {
    const carousel = document.getElementById(elementId);
    return carousel ? Array.from(carousel.querySelectorAll('.carousel-item[data-slide-index]')) : [];
}

function showSlide(elementId, index) {
    carouselSlides(elementId).forEach(slide =>
        slide.classList.toggle('carousel-active', slide.dataset.slideIndex === String(index)));
}

window.initCarousel = (dotNetRef, elementId) => {
    if (!carouselSlides(elementId).some(slide => slide.classList.contains('carousel-active'))) {
        showSlide(elementId, 0);
    }
};

window.getCurrentSlide = (elementId) => {
    const active = carouselSlides(elementId).find(slide => slide.classList.contains('carousel-active'));
    return active ? String(active.dataset.slideIndex) : '0';
};

window.goToSlide = (dotNetRef, index, elementId) => showSlide(elementId, index);

window.initPassiveCarousel = (dotNetRef, elementId, intervalMs, slideCount, transitionStyle) => {
    window.stopSlideInterval(elementId);
    const intervalId = setInterval(() => {
        if (!document.getElementById(elementId)) {
            window.stopSlideInterval(elementId);
            return;
        }
        showSlide(elementId, (Number(window.getCurrentSlide(elementId)) + 1) % slideCount);
    }, intervalMs);
    carouselIntervals[elementId] = intervalId;
    return String(intervalId);
};

window.stopSlideInterval = (elementId) => {
    clearInterval(carouselIntervals[elementId]);
    delete carouselIntervals[elementId];
};

// reCAPTCHA v2, explicit render. The script address is GoogleReCAPTCHA:ScriptUrl in appsettings.json, else Google's.
let recaptchaLoading;

window.loadRecaptcha = () => {
    recaptchaLoading ??= fetch('appsettings.json')
        .then(response => response.json())
        .catch(() => ({}))
        .then(settings => new Promise((resolve, reject) => {
            const script = document.createElement('script');
            script.src = settings.GoogleReCAPTCHA?.ScriptUrl || 'https://www.google.com/recaptcha/api.js?render=explicit';
            script.async = true;
            script.onload = () => window.grecaptcha.ready(resolve);
            script.onerror = () => {
                recaptchaLoading = undefined;
                reject(new Error('reCAPTCHA failed to load'));
            };
            document.head.appendChild(script);
        }));
    return recaptchaLoading;
};

window.initializeRecaptcha = (dotNetRef, siteKey) => {
    if (!window.grecaptcha?.render) {
        return dotNetRef.invokeMethodAsync('RecaptchaFailedToLoad');
    }
    window.grecaptcha.render('recaptcha-container', {
        sitekey: siteKey,
        callback: token => dotNetRef.invokeMethodAsync('RecaptchaCallback', token)
    });
};

window.resetRecaptcha = () => window.grecaptcha?.reset();

// Founder's pack checkout: `url` is scheme, host, path and fragment; the query goes back in before the fragment.
window.openFoundersPurchaseLink = (url, queryParameters) => {
    const hashIndex = url.indexOf('#');
    const base = hashIndex < 0 ? url : url.substring(0, hashIndex);
    const fragment = hashIndex < 0 ? '' : url.substring(hashIndex);
    const query = new URLSearchParams(queryParameters || {}).toString();
    window.location.href = base + (query ? '?' + query : '') + fragment;
};
