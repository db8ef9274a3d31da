// JavaScript the library's components call by name through JS interop.
// The host loads it with <script src="_content/BaseRazorClassLibrary/js/blazorExtensions.js"></script>.
(function () {
    // PrivateLayout, ClaimsTokenService
    window.blazorExtensions = {
        setTitle: function (title) {
            document.title = title;
        },
        setFavicon: function (url) {
            let link = document.querySelector("link[rel~='icon']");
            if (!link) {
                link = document.createElement("link");
                link.rel = "icon";
                document.head.appendChild(link);
            }
            link.href = url;
        },
        getLocalStorageKeys: function () {
            return Object.keys(window.localStorage);
        }
    };

    // SearchableSelect: closes the dropdown (its [JSInvokable] CloseDropdown) on a click outside it,
    // and forgets the dropdown once its element has left the page.
    const outsideClickListeners = {};

    window.addOutsideDropdownClickListener = function (dotNetRef, element, id) {
        const listener = function (event) {
            if (element && !element.contains(event.target)) {
                dotNetRef.invokeMethodAsync("CloseDropdown");
            }
        };
        outsideClickListeners[id] = listener;
        document.addEventListener("click", listener);
    };

    window.addDropdownMutationObserver = function (dotNetRef, element, id) {
        const observer = new MutationObserver(function () {
            if (!element || !element.isConnected) {
                document.removeEventListener("click", outsideClickListeners[id]);
                delete outsideClickListeners[id];
                observer.disconnect();
            }
        });
        observer.observe(document.body, { childList: true, subtree: true });
    };

    // Places the dropdown menu under its toggle, inside the parent element when one is named.
    window.createDropdownPopper = function (menuId, dropdownId, parentSelector) {
        const menu = document.getElementById(menuId);
        const dropdown = document.getElementById(dropdownId);
        if (!menu || !dropdown) {
            return;
        }
        dropdown.style.position = "relative";
        menu.style.position = "absolute";
        menu.style.top = "100%";
        menu.style.left = "0";
        menu.style.zIndex = "105";
        const parent = parentSelector ? dropdown.closest(parentSelector) : null;
        if (parent) {
            const room = parent.getBoundingClientRect().bottom - dropdown.getBoundingClientRect().bottom;
            menu.style.maxHeight = Math.max(room, 150) + "px";
            menu.style.overflowY = "auto";
        }
    };

    window.destroyDropdownPopper = function (menuId) {
        const menu = document.getElementById(menuId);
        if (menu) {
            ["position", "top", "left", "zIndex", "maxHeight", "overflowY"].forEach(function (p) { menu.style[p] = ""; });
        }
    };

    // DateTimeService: a UTC ISO date as the user's local date and time (ISO, without offset).
    window.TransformDateTimeToUserLocale = function (utcIso) {
        const d = new Date(utcIso);
        const pad = function (n) { return String(n).padStart(2, "0"); };
        return d.getFullYear() + "-" + pad(d.getMonth() + 1) + "-" + pad(d.getDate()) + "T" +
            pad(d.getHours()) + ":" + pad(d.getMinutes()) + ":" + pad(d.getSeconds());
    };

    // MobileLoginDisplay: opens the "What's new" widget that Header's announcekit module set up.
    window.openAnnouncekitWidget = function () {
        if (window.announcekit && typeof window.announcekit.open === "function") {
            window.announcekit.open();
        }
    };
})();
